/*
 * Builds the built-in list of sample functions for one function category. A single static method
 * switches on the category, creates a new collection, adds the matching default from Settings
 * first, then adds a fixed series of named entries in a set order, and returns it. An unrecognised
 * category yields an empty collection. The method keeps no state between calls. Each call gets its
 * own collection, but its first entry is whatever the Settings static field holds at that moment.
 */
namespace MathTools.Graphics
{
    using GraphingClaculator;

    /// <summary>
    /// Has no instance members; callers use it only through the static Load method.
    /// </summary>
    public class Samples
    {
        /// <summary>
        /// Each case adds its entries in the order written and returns at once, so that order is
        /// the order the entries reach the caller.
        /// </summary>
        public static FunctionCollection Load(FunctionType Category)
        {
            // Created before the switch, so the default branch returns an empty collection rather
            // than null.
            FunctionCollection samples = new FunctionCollection();
            // Every branch ends in a return, so control never falls through to the closing brace
            // of the method.
            switch (Category)
            {
                // Each two-dimensional entry passes a name and five more strings, six in all. Even
                // numeric values such as "-2pi" are text, written in the same notation as the
                // expressions.
                case FunctionType.TwoD:
                    // The Settings field is added first, ahead of the fixed samples, and is not
                    // built here.
                    samples.Add(Settings.default2D);
                    samples.Add(new Function("Parabola", "x^2", "0", "5", "-10", "10"));
                    samples.Add(new Function("Sine", "sin(x)", "-2pi", "2pi", "-10", "10"));
                    samples.Add(new Function("Cosine", "cos(x)", "-2pi", "2pi", "-10", "10"));
                    samples.Add(new Function("e^x", "e^x", "-3", "4", "-10", "10"));
                    return samples;
                // Each parametric entry passes a name plus ten strings, with two expressions in t.
                // That is one more string than the 2D entries, so C# resolves these calls to a
                // different Function constructor.
                case FunctionType.TwoDP:
                    // As in the 2D case, the Settings default goes in ahead of the fixed curves.
                    samples.Add(Settings.default2DP);
                    samples.Add(new Function("Ellipse", "4cos(t)", "3sin(t)", "-10", "10", "-10", "10", "0", "2pi", "pi/50"));
                    samples.Add(new Function("Lemniscate of Bernoulli",
                        "5t(t^2+1)/(t^4+1)", "5t(t^2-1)/(t^4+1)", "-10", "10", "-10", "10", "-10pi", "10pi", "pi/100"));
                    // The inner factor (2/3+1) evaluates to 5/3, about 1.667. Both coordinates
                    // repeat it, so changing the ratio means editing both strings.
                    samples.Add(new Function("Epicycloid", "5cos(t)-3cos((2/3+1)t)",
                        "5sin(t)-3sin((2/3+1)t)", "-10", "10", "-10", "10", "0", "16pi", "pi/100"));
                    samples.Add(new Function("Epitrochoid", "6cos(t)-2cos(8.5t)",
                        "6sin(t)-2sin(8.5t)", "-10", "10", "-10", "10", "0", "10pi", "pi/100"));
                    samples.Add(new Function("Folium of Descartes",
                        "3t/(1+t^3)", "3t^2/(1+t^3)", "-10", "10", "-10", "10", "-3pi", "3pi", "pi/100"));
                    // (5-3) is 2 and (5/3-1) is 2/3, so x = 2cos(t)+3cos(2t/3) and y =
                    // 2sin(t)-3sin(2t/3). The next entry differs only in using 2 instead of 3 on
                    // the second term.
                    samples.Add(new Function("Hypocycloid", "(5-3)cos(t)+3cos((5/3-1)t)",
                        "(5-3)sin(t)-3sin((5/3-1)t)", "-10", "10", "-10", "10", "-3pi", "3pi", "pi/100"));
                    samples.Add(new Function("Hypotrochoid", "(5-3)cos(t)+2cos((5/3-1)t)",
                        "(5-3)sin(t)-2sin((5/3-1)t)", "-10", "10", "-10", "10", "-3pi", "3pi", "pi/100"));
                    samples.Add(new Function("Plateau Curves", "sin(7t)/sin((5-2)t)",
                        "2sin(5t)sin(2t)/sin((5-2)t)", "-20", "20", "-20", "20", "-2pi", "2pi", "pi/100"));
                    samples.Add(new Function("Tricuspoid", "3(2cos(t)+cos(2t))",
                        "3(2sin(t)-sin(2t))", "-10", "10", "-10", "10", "-pi", "pi", "pi/100"));
                    return samples;
                // Each surface passes a name, three expressions in u and v, six more strings and a
                // trailing int literal 0. Writing "0" instead of 0 would give a name plus ten
                // strings, the same argument shape as the parametric entries.
                case FunctionType.ThreeDP:
                    // The three-dimensional default from Settings is added first, as in the other
                    // cases.
                    samples.Add(Settings.default3DP);
                    // Values such as "24" and "12" are passed as strings like the rest, not as
                    // integers.
                    samples.Add(new Function("Cone",
                        ".6(1.5-v)cos(u)","v", ".6(1.5-v)sin(-u)", "-pi", "pi", "0", "1.5", "24", "12", 0));
                    samples.Add(new Function("Torus",
                        "-(1+.25cos(v))cos(u)", "(1+.25cos(v))sin(u)", "-.25sin(v)", "-pi", "pi", "0", "2pi", "48", "24", 0));
                    samples.Add(new Function("Shell",
                        "1.2^v*(sin(u)^2 *sin(v))", "1.2^v*(sin(u)*cos(u))", "1.2^v*(sin(u)^2 *cos(v))", "0", "pi", "-pi", "pi", "48", "24", 0));
                    // The height is sin(pi(u²+v²))/2. For example, u = v = 0 gives 0, and u² + v²
                    // = 0.5 gives sin(pi/2)/2 = 0.5.
                    samples.Add(new Function("Cosinus",
                        "u", "v", "sin(pi*((u)^2+(v)^2))/2", "-1", "1", "-1", "1", "48", "24", 0));
                    samples.Add(new Function("Moebius",
                        "cos(v)+u*cos(v/2)*cos(v)", "sin(v)+u*cos(v/2)*sin(v)", "u*sin(v/2)", "-0.4", "0.4", "0", "2pi", "48", "24", 0));
                    samples.Add(new Function("Riemann",
                        "u*v", "v^2 - u^2", "30u", "-6", "6", "-25", "25", "48", "24", 0));
                    samples.Add(new Function("Klein",
                        "(3*(1+sin(v)) + 2*(1-cos(v)/2)*cos(u))*cos(v)", "(4+2*(1-cos(v)/2)*cos(u))*sin(v)",
                          "-2*(1-cos(v)/2) * sin(u)", "0", "2pi", "0", "2pi", "50", "50", 0));
                    samples.Add(new Function("Klein Bottle",
                        "(2 + cos(v/2)* sin(u) - sin(v/2)* sin(2 *u))* cos(v)", "(2 + cos(v/2)* sin(u) - sin(v/2)* sin(2 *u))* sin(v)",
                        "sin(v/2)* sin(u) + cos(v/2) *sin(2* u)", "0", "2pi", "0", "2pi", "50", "50", 0));
                    samples.Add(new Function("Helix",
                        "(1-0.1*cos(v))*cos(u)", "(1-0.1*cos(v))*sin(u)",
                        "0.1*(sin(v) + u/1.7 -10)", "0", "10pi", "0", "2pi", "50", "50", 0));
                    samples.Add(new Function("Hexahedron",
                        "cos(v)^3*cos(u)^3", "sin(v)^3*cos(u)^3",
                        "sin(u)^3", "-1.5", "1.5", "0", "2pi", "24", "24", 0));
                    samples.Add(new Function("Catalan",
                        "u-sin(u)*cosh(v)", "1-cos(u)*cosh(v)",
                        "4*sin(1/2*u)*sinh(v/2)", "-pi", "3pi", "-2", "2", "24", "24", 0));
                    samples.Add(new Function("Toupie",
                        "(abs(u)-1)^2 * cos(v)", "(abs(u)-1)^2 * sin(v)",
                        "u", "-1", "1", "0", "2pi", "24", "24", 0));
                    // The third expression needs tan(v/2) > 0 for its logarithm. With v = 0.03,
                    // tan(0.015) is about 0.015 and ln of that is about -4.2, whereas v = 0 would
                    // give ln(0).
                    samples.Add(new Function("Trumpet",
                        "cos(u)*sin(v)", "sin(u)*sin(v)",
                        "(cos(v)+ln(tan(1/2*v)))", "0", "2pi", "0.03", "2", "24", "24", 0));
                    samples.Add(new Function("Bonbon",
                        "u", "cos(u)*cos(v)",
                        "cos(u)*sin(v)", "0", "2pi", "0", "2pi", "24", "24", 0));
                    samples.Add(new Function("Catenoid",
                        "2*cosh(v/2)*cos(u)", "2*cosh(v/2)*sin(u)",
                        "v", "-pi", "pi", "-pi", "pi", "24", "24", 0));
                    samples.Add(new Function("Folium",
                        "cos(u) *(2*v/pi - tanh(v))", "cos(u + 2*pi / 3) / cosh(v)",
                        "cos(u - 2*pi / 3) / cosh(v)", "-pi", "pi", "-pi", "pi", "24", "24", 0));
                    samples.Add(new Function("Helicoidal",
                        "sinh(v)*sin(u)", "-sinh(v)*cos(u)",
                        "3u", "-pi", "pi", "-pi", "pi", "24", "24", 0));
                    samples.Add(new Function("Roman",
                        "0.5*sin(2*u)*sin(v)^2", "0.5*sin(u)*cos(2*v)",
                        "0.5*cos(u)*sin(2*v)", "0", "pi", "-pi/2", "pi/2", "24", "24", 0));
                    samples.Add(new Function("Steiner",
                        "(sin(2 * u) * cos(v) * cos(v))",
                        "(sin(u) * sin(2 * v))", "(cos(u) * sin(2 * v))",
                        "-pi/2", "pi/2", "-pi/2", "pi/2", "24", "24", 0));
                    samples.Add(new Function("Cross-Cap Surface",
                        "sin(u)*sin(2v)/2", "sin(2*u)*cos(v)*cos(v)",
                        "cos(2*u)*cos(v)*cos(v)", "-pi/2", "pi/2", "-pi/2", "pi/2", "48", "24", 0));
                    // Literals like "2." and "1." are decimal numbers written with a trailing dot.
                    // For example, u = v = 0 maps to (0, 0, -1), and u = 1, v = 0 maps to (1, 0,
                    // 0).
                    samples.Add(new Function("Stereosphere",
                        "2.*u/(u*u+v*v+1.)", "2.*v/(u*u+v*v+1.)",
                        "(u*u+v*v-1.)/(u*u+v*v+1.)", "-2", "2", "-2", "2", "48", "24", 0));
                    // The logarithm needs 1 - pi·v/10 > 0, that is v < 10/pi ≈ 3.18. At v = pi the
                    // argument is about 0.013 and ln is about -4.34.
                    samples.Add(new Function("Apple",
                        "cos(u) *(4 + 3.8* cos(v))", "sin(u) *(4 + 3.8* cos(v))",
                        "(cos(v) + sin(v)-1)*(1 + sin(v))*ln(1-pi*v / 10) + 7.5 *sin(v)", "0",
                        "2pi", "-pi", "pi", "48", "24", 0));
                    // 4*u/4 is just u. At u = 0 the factor (|cos u|^100+|sin u|^100)^(-1/100) is
                    // 1, while at u = pi/4 the sum is 2^-49, so the factor is 2^0.49 ≈ 1.40,
                    // pushing points outward between the axes.
                    samples.Add(new Function("Cube",
                        "cos(u)*cos(v)*(abs(cos(4*u/4))^100 + abs(sin(4*u/4))^100)^(-1/100)*(abs(cos(4*v/4))^100 + abs(sin(4*v/4))^100)^(-1/100)",
                        "cos(u)*sin(v)*(abs(cos(4*u/4))^100 + abs(sin(4*u/4))^100)^(-1/100)*(abs(cos(4*v/4))^100 + abs(sin(4*v/4))^100)^(-1/100)",
                        "sin(u)*(abs(cos(4*u/4))^100 + abs(sin(4*u/4))^100)^(-1/100)", "-pi/2", "pi/2", "0", "2pi", "48", "24", 0));
                    // This uses the same form as the previous entry with exponent 1. At u = 0 the
                    // factor is 1, and at u = pi/4 it is 1/(0.707+0.707) ≈ 0.707, pulling points
                    // inward instead.
                    samples.Add(new Function("Diamond",
                        "cos(u)*cos(v)*(abs(cos(4*u/4)) + abs(sin(4*u/4)))^(-1)*(abs(cos(4*v/4)) + abs(sin(4*v/4)))^(-1)",
                        "cos(u)*sin(v)*(abs(cos(4*u/4)) + abs(sin(4*u/4)))^(-1)*(abs(cos(4*v/4)) + abs(sin(4*v/4)))^(-1)",
                        "sin(u)*(abs(cos(4*u/4)) + abs(sin(4*u/4)))^(-1)", "-pi/2", "pi/2", "0", "2pi", "48", "24", 0));
                    samples.Add(new Function("Triaxial Hexatorous",
                        "sin(u) / (sqrt(2) + cos(v))", "sin(u+2*pi/3) / (sqrt(2) + cos(v+2*pi/3))",
                        "cos(u-2*pi/3) / (sqrt(2) + cos(v-2*pi/3))", "-pi", "pi", "-pi", "pi", "48", "24", 0));
                    samples.Add(new Function("Twisted Triaxial",
                        "(1-sqrt(u*u + v*v) / sqrt(2*pi*pi))*cos(u)*cos(v)+sqrt(u*u + v*v) / sqrt(2*pi*pi)*sin(u)*sin(v)",
                        "(1-sqrt(u*u + v*v) / sqrt(2*pi*pi))*cos(u+2*pi/3)*cos(v+2*pi/3)+sqrt(u*u + v*v) / sqrt(2*pi*pi)*sin(u+2*pi/3)*sin(v+2*pi/3)",
                        " (1-sqrt(u*u + v*v) / sqrt(2*pi*pi))*cos(u+4*pi/3)*cos(v+4*pi/3)+sqrt(u*u + v*v) / sqrt(2*pi*pi)*sin(u+4*pi/3)*sin(v+4*pi/3)",
                        "-pi", "pi", "-pi", "pi", "48", "24", 0));
                    // The exponent -1/0.2 is -5, applied to sums of absolute cosines and sines
                    // raised to 1.7, with angles scaled by 7/4.
                    samples.Add(new Function("Star", "cos(u)*cos(v)*(abs(cos(7*v/4))^1.7 + abs(sin(7*v/4))^1.7)^(-1/0.2)*(abs(cos(7*u/4))^1.7 + abs(sin(7*u/4))^1.7)^(-1/0.2)",
                        "cos(u)*sin(v)*(abs(cos(7*v/4))^1.7 + abs(sin(7*v/4))^1.7)^(-1/0.2)*(abs(cos(7*u/4))^1.7 + abs(sin(7*u/4))^1.7)^(-1/0.2)",
                        "sin(u)*(abs(cos(7*u/4))^1.7 + abs(sin(7*u/4))^1.7)^(-1/0.2)", "-pi/2", "pi/2", "0", "2pi", "48", "24", 0));
                    // "- -1.1" subtracts a negative, so it adds 1.1. The text is passed through as
                    // written, double minus included.
                    samples.Add(new Function("Pseudo-Helix", "0.717627 * ((1-0.1*cos(v))*cos(u) * cos(((1-0.1*cos(v))*sin(u) - -1.1)*2*pi*0.2/2.2) - 0.1*(sin(v) + u/1.7 -10) * sin(((1-0.1*cos(v))*sin(u) - -1.1)*2*pi*0.2/2.2))",
                        "(1-0.1*cos(v))*sin(u)", " 0.717627 * ((1-0.1*cos(v))*cos(u) * sin(((1-0.1*cos(v))*sin(u) - -1.1)*2*pi*0.2/2.2) + 0.1*(sin(v) + u/1.7 -10) * cos(((1-0.1*cos(v))*sin(u) - -1.1)*2*pi*0.2/2.2))",
                        "0", "4pi", "0", "2pi", "48", "24", 0));
                    samples.Add(new Function("Pseudo-Torus", "(1+ 0.5*cos(u))*cos(v)",
                        "0.632456 * ((1+ 0.5*cos(u))*sin(v) * cos(((1+ 0.5*cos(u))*cos(v) - -1.5)*2*pi*0.9/3) - 0.5*sin(u) * sin(((1+ 0.5*cos(u))*cos(v) - -1.5)*2*pi*0.9/3))",
                        " 0.632456 * ((1+ 0.5*cos(u))*sin(v) * sin(((1+ 0.5*cos(u))*cos(v) - -1.5)*2*pi*0.9/3) + 0.5*sin(u) * cos(((1+ 0.5*cos(u))*cos(v) - -1.5)*2*pi*0.9/3))",
                        "0", "2pi", "0", "2pi", "48", "24", 0));
                    samples.Add(new Function("Hurricane", "1 * (2*cosh(v/2)*cos(u) * cos((2.1 * (2*cosh(v/2)*sin(u) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) + 2*(v) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) - -13.1947)*2*pi*1.5/26.3894) - 2.1 * (2*cosh(v/2)*sin(u) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) - 2*(v) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) * sin((2.1 * (2*cosh(v/2)*sin(u) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) + 2*(v) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) - -13.1947)*2*pi*1.5/26.3894))",
                        "1 * (2*cosh(v/2)*cos(u) * sin((2.1 * (2*cosh(v/2)*sin(u) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) + 2*(v) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) - -13.1947)*2*pi*1.5/26.3894) + 2.1 * (2*cosh(v/2)*sin(u) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) - 2*(v) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) * cos((2.1 * (2*cosh(v/2)*sin(u) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) + 2*(v) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) - -13.1947)*2*pi*1.5/26.3894)) ",
                        "2.1 * (2*cosh(v/2)*sin(u) * sin((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367) + 2*(v) * cos((2*cosh(v/2)*cos(u) - -5.01836)*2*pi*0/10.0367)) ", "-pi", "pi", "-pi", "pi", "24", "24", 0));
                    // This entry and the next are identical except for the sign on pi inside the
                    // outer cosine: (acos(...)+pi)/3 here versus (acos(...)-pi)/3 in the next one.
                    samples.Add(new Function("Frensel 1", "cos(u)*cos(v)/(-2.*sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))*cos((acos(-(-0.941/6.+0.374*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4)-1.309/6.*((cos(u)^6+sin(u)^6)*cos(v)^6+sin(v)^6)-1.221*cos(u)^2*cos(v)^4*sin(u)^2*sin(v)^2)/sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))^3)+pi)/3.)+0.8)",
                        "sin(u)*cos(v)/(-2.*sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))*cos((acos(-(-0.941/6.+0.374*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4)-1.309/6.*((cos(u)^6+sin(u)^6)*cos(v)^6+sin(v)^6)-1.221*cos(u)^2*cos(v)^4*sin(u)^2*sin(v)^2)/sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))^3)+pi)/3.)+0.8)",
                        "sin(v)/(-2.*sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))*cos((acos(-(-0.941/6.+0.374*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4)-1.309/6.*((cos(u)^6+sin(u)^6)*cos(v)^6+sin(v)^6)-1.221*cos(u)^2*cos(v)^4*sin(u)^2*sin(v)^2)/sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))^3)+pi)/3.)+0.8)", "0", "2pi", "-pi/2", "pi/2", "24", "24", 0));
                    samples.Add(new Function("Frensel 2", "cos(u)*cos(v)/(-2.*sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))*cos((acos(-(-0.941/6.+0.374*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4)-1.309/6.*((cos(u)^6+sin(u)^6)*cos(v)^6+sin(v)^6)-1.221*cos(u)^2*cos(v)^4*sin(u)^2*sin(v)^2)/sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))^3)-pi)/3.)+0.8)",
                        "sin(u)*cos(v)/(-2.*sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))*cos((acos(-(-0.941/6.+0.374*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4)-1.309/6.*((cos(u)^6+sin(u)^6)*cos(v)^6+sin(v)^6)-1.221*cos(u)^2*cos(v)^4*sin(u)^2*sin(v)^2)/sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))^3)-pi)/3.)+0.8)",
                        "sin(v)/(-2.*sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))*cos((acos(-(-0.941/6.+0.374*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4)-1.309/6.*((cos(u)^6+sin(u)^6)*cos(v)^6+sin(v)^6)-1.221*cos(u)^2*cos(v)^4*sin(u)^2*sin(v)^2)/sqrt(0.965/3.-0.935/3.*((cos(u)^4+sin(u)^4)*cos(v)^4+sin(v)^4))^3)-pi)/3.)+0.8)", "0", "2pi", "-pi/2", "pi/2", "24", "24", 0));
                    samples.Add(new Function("Kuen Surface",
                        "2*cosh(v)*(cos(u) + u*sin(u))/(cosh(v)^2+u^2)", "2*cosh(v)*(-u*cos(u) + sin(u))/(cosh(v)^2+u^2)",
                        "v - (2*sinh(v)*cosh(v))/(cosh(v)^2+u^2) ", "-6", "6", "-5.75", "5.75", "50", "50", 0));
                    // The inner factor (1-0.5^2) evaluates to 0.75 and appears in both the
                    // hyperbolic and the sine terms of the first expression.
                    samples.Add(new Function("Breather Surface", "-u+(2*(1-0.5^2)*cosh(0.5u)*sinh(0.5u))/(0.5*(((1-0.5^2)*cosh(0.5u))^2 + (0.5*sin((1-0.5^2)*v))^2))",
                        "(2*0.866025403*cosh(0.5u)*(-(0.866025403*cos(v)*cos(0.866025403*v))-sin(v)*sin(0.866025403*v)))/(0.5*((0.866025403*cosh(0.5u))^2 + (0.5*sin(0.866025403*v))^2))",
                        "(2*0.866025403*cosh(0.5u)*(-(0.866025403*sin(v)*cos(0.866025403*v))+cos(v)*sin(0.866025403*v)))/(0.5*((0.866025403*cosh(0.5u))^2 + (0.5*sin(0.866025403*v))^2))", "-30.2", "30.2", "-59.4", "59.4", "50", "50", 0));
                    return samples;
                // Any other FunctionType value gets back the empty collection created above.
                default:
                    return samples;
            }

        }
    }
}
