namespace GraphingClaculator
{
    /// <summary>
    /// A function to plot: its kind, expressions and limits as the user writes them.
    /// A 3D parametric function keeps u in x, v in y.
    /// </summary>
    public class Function : Serializable<Function>
    {
        /// <summary>
        /// A public field, so changing it raises no property change.
        /// </summary>
        public FunctionType type;

        string _name;
        string _xExpression;
        string _yExpression;
        string _zExpression;
        string _xMin;
        string _xMax;
        string _yMin;
        string _yMax;
        string _tMin;
        string _tMax;
        string _tStep;
        string _xGrid;
        string _yGrid;

        public Function()
        {
            // The kind stays Unknown until another constructor sets one.
            type = FunctionType.Unknown;
        }

        /// <summary>
        /// 2D: y = f(x)
        /// </summary>
        public Function(string name, string y, string xMin, string xMax, string yMin, string yMax)
        {
            type = FunctionType.TwoD;
            Name = name;
            // A 2D function has only a y expression; x and z stay null.
            yExpression = y;
            SetLimits(xMin, xMax, yMin, yMax);
        }

        /// <summary>
        /// 2D parametric: x(t), y(t)
        /// </summary>
        public Function(string name, string x, string y, string xMin, string xMax, string yMin, string yMax,
            string tMin, string tMax, string tStep)
        {
            type = FunctionType.TwoDP;
            Name = name;
            xExpression = x;
            yExpression = y;
            SetLimits(xMin, xMax, yMin, yMax);
            // this. is needed because the parameters share the property names.
            this.tMin = tMin;
            this.tMax = tMax;
            this.tStep = tStep;
        }

        /// <summary>
        /// 3D parametric: x(u,v), y(u,v), z(u,v); the last argument only tells this constructor apart.
        /// </summary>
        public Function(string name, string x, string y, string z, string uMin, string uMax, string vMin, string vMax,
            string uGrid, string vGrid, int threeD)
        {
            type = FunctionType.ThreeDP;
            Name = name;
            xExpression = x;
            yExpression = y;
            zExpression = z;
            // The u limits land in xMin/xMax and the v limits in yMin/yMax.
            SetLimits(uMin, uMax, vMin, vMax);
            // The grid counts for u and v go into xGrid and yGrid.
            xGrid = uGrid;
            yGrid = vGrid;
        }

        void SetLimits(string xMin, string xMax, string yMin, string yMax)
        {
            this.xMin = xMin;
            this.xMax = xMax;
            this.yMin = yMin;
            this.yMax = yMax;
        }

        /// <summary>
        /// The change is raised on every set, even when the value is the same.
        /// </summary>
        void Set(ref string field, string value, string propertyName)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }

        public string Name { get { return _name; } set { Set(ref _name, value, "Name"); } }
        public string xExpression { get { return _xExpression; } set { Set(ref _xExpression, value, "xExpression"); } }
        public string yExpression { get { return _yExpression; } set { Set(ref _yExpression, value, "yExpression"); } }
        public string zExpression { get { return _zExpression; } set { Set(ref _zExpression, value, "zExpression"); } }
        public string xMin { get { return _xMin; } set { Set(ref _xMin, value, "xMin"); } }
        public string xMax { get { return _xMax; } set { Set(ref _xMax, value, "xMax"); } }
        public string yMin { get { return _yMin; } set { Set(ref _yMin, value, "yMin"); } }
        public string yMax { get { return _yMax; } set { Set(ref _yMax, value, "yMax"); } }
        public string tMin { get { return _tMin; } set { Set(ref _tMin, value, "tMin"); } }
        public string tMax { get { return _tMax; } set { Set(ref _tMax, value, "tMax"); } }
        public string tStep { get { return _tStep; } set { Set(ref _tStep, value, "tStep"); } }
        public string xGrid { get { return _xGrid; } set { Set(ref _xGrid, value, "xGrid"); } }
        public string yGrid { get { return _yGrid; } set { Set(ref _yGrid, value, "yGrid"); } }

        /// <summary>
        /// Each read parses the text again; text that is no constant expression throws.
        /// </summary>
        public double XMin { get { return Value(xMin); } }
        public double XMax { get { return Value(xMax); } }
        public double YMin { get { return Value(yMin); } }
        public double YMax { get { return Value(yMax); } }
        public double TMin { get { return Value(tMin); } }
        public double TMax { get { return Value(tMax); } }
        public double TStep { get { return Value(tStep); } }
        /// <summary>
        /// The cast truncates: "2.9" gives 2.
        /// </summary>
        public int XGrid { get { return (int)Value(xGrid); } }
        public int YGrid { get { return (int)Value(yGrid); } }

        /// <summary>
        /// The number a limit's text stands for, read as the calculator reads its limit boxes.
        /// </summary>
        static double Value(string text)
        {
            // Only text that simplifies to a single constant passes the cast: "2pi" or "pi/2" do,
            // while "x+1" throws InvalidCastException.
            IExpression ex = FunctionParser.Parse(text).Simplify();
            return ((ConstantExpression)ex).Value;
        }
    }
}
