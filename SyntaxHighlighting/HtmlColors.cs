/// <summary>
/// Holds string tables on top of DisposableResource, with no behaviour beyond empty constructors:
/// StringTable keeps colour names and LabelTable keeps a fixed array of five entries. Both arrays
/// are private, so only code inside these classes can read them.
/// </summary>
internal sealed class StringTable : DisposableResource
{
    /// <summary>
    /// The first sixteen names are capitalised and each of them returns later in a lowercase
    /// alphabetical list, as with "Aqua" and "aqua"; a case-insensitive search finds those names
    /// twice, while a case-sensitive one treats them as distinct.
    /// </summary>
    private string[] colors = { "Black", "Silver", "Gray", "White", "Maroon",
        "Red", "Purple", "Fuchsia", "Green", "Lime", "Olive", "Yellow", "Navy", "Blue",
        "Teal", "Aqua", "aliceblue", "antiquewhite", "aqua", "aquamarine", "azure",
        "beige", "bisque", "black", "blanchedalmond", "blue", "blueviolet", "brown",
        "burlywood", "cadetblue", "chartreuse", "chocolate", "coral", "cornflowerblue",
        "cornsilk", "crimson", "cyan", "darkblue", "darkcyan", "darkgoldenrod", "darkgray",
        "darkgreen", "darkkhaki", "darkmagenta", "darkolivegreen", "darkorange", "darkorchid",
        "darkred", "darksalmon", "darkseagreen", "darkslateblue", "darkslategray", "darkturquoise",
        "darkviolet", "deeppink", "deepskyblue", "dimgray", "dodgerblue", "firebrick", "floralwhite",
        "forestgreen", "fuchsia", "gainsboro", "ghostwhite", "gold", "goldenrod", "gray", 
        "green", "greenyellow","honeydew", "hotpink", "indianred", "indigo", "ivory", "khaki",
        "lavender", "lavenderblush", "lawngreen", "lemonchiffon", "lightblue", "lightcoral",
        "lightcyan", "lightgoldenrodyellow", "lightgray", "lightgreen", "lightpink", "lightsalmon",
        "lightseagreen", "lightskyblue", "lightslategray", "lightsteelblue", "lightyellow",
        "lime", "limegreen", "linen", "magenta", "maroon", "mediumaquamarine", "mediumblue",
        "mediumorchid", "mediumpurple", "mediumseagreen", "mediumslateblue", "mediumspringgreen",
        "mediumturquoise", "mediumvioletred", "midnightblue", "mintcream", "mistyrose", "moccasin",
        "navajowhite", "navy", "oldlace", "olive", "olivedrab", "orange", "orangered", "orchid",
        "palegoldenrod", "palegreen", "paleturquoise", "palevioletred", "papayawhip", "peachpuff",
        "peru", "pink", "plum", "powderblue", "purple", "red", "rosybrown", "royalblue", "saddlebrown",
        "salmon", "sandybrown", "seagreen", "seashell", "sienna", "silver", "skyblue", "slateblue",
        "slategray", "snow", "springgreen", "steelblue", "tan", "teal", "thistle", "tomato", "transparent",
        "turquoise", "violet", "wheat", "white", "whitesmoke", "yellow", "yellowgreen" };

    public StringTable() { }
}

/// <summary>
/// Mirrors StringTable: a private fixed-length array and an empty constructor, nothing more.
/// </summary>
internal sealed class LabelTable : DisposableResource
{
    private string[] labels = { "", "", "", "", "" };

    public LabelTable() { }
}
