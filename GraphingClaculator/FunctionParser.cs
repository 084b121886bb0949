using System;
using System.Collections.Generic;
using System.Globalization;

namespace GraphingClaculator
{
    /// <summary>
    /// Reads the text of an expression: numbers, the constants pi and e, variables,
    /// + - * / ^ (^ from right to left), unary minus, postfix !, brackets, the functions
    /// and implied multiplication (2pi, 4cos(t), (5-3)cos(t)). Names are read in any case.
    /// </summary>
    public class FunctionParser
    {
        /// <summary>
        /// Keys must be lowercase, since the tokenizer lowercases names. NameOf reads this table
        /// backwards, so each kind appears once.
        /// </summary>
        static readonly Dictionary<string, TokenType> functions = new Dictionary<string, TokenType>
        {
            { "sin", TokenType.Sine },
            { "cos", TokenType.Cosine },
            { "tan", TokenType.Tangent },
            { "sinh", TokenType.SineHyper },
            { "cosh", TokenType.CosineHyper },
            { "tanh", TokenType.TangentHyper },
            { "ln", TokenType.Log },
            { "log", TokenType.Log10 },
            { "sgn", TokenType.Sgn },
            { "sqrt", TokenType.Sqrt },
            { "abs", TokenType.Abs },
            { "acos", TokenType.ArcCosine },
        };

        class Token
        {
            public Token(TokenType type, string text)
            {
                Type = type;
                Text = text;
            }

            public TokenType Type;
            public string Text;
        }

        readonly List<Token> tokens;
        int position;

        FunctionParser(string text)
        {
            tokens = Tokenize(text);
        }

        /// <summary>
        /// Reads an expression.
        /// </summary>
        /// <exception cref="FunctionParserException">The text is no expression.</exception>
        public static IExpression Parse(string text)
        {
            FunctionParser parser = new FunctionParser(text);
            IExpression expression = parser.ParseSum();
            // A token left after the sum, such as the ")" of "x)", is an error. position never
            // passes the EOF sentinel, so this index is in range.
            Token rest = parser.tokens[parser.position];
            if (rest.Type != TokenType.EOF)
                throw new FunctionParserException("Unexpected \"" + rest.Text + "\".");
            return expression;
        }

        static List<Token> Tokenize(string text)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                int start = i;

                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }

                // A number is digits, an optional fraction and an optional exponent; a lone "."
                // becomes a token that double.Parse rejects.
                if (char.IsDigit(c) || c == '.')
                {
                    i = SkipDigits(text, i);
                    if (i < text.Length && text[i] == '.')
                        i = SkipDigits(text, i + 1);
                    // an exponent as .NET writes it: 1E-05, 1E+16
                    int digits = i + 1 < text.Length && (text[i + 1] == '-' || text[i + 1] == '+') ? i + 2 : i + 1;
                    // Only an uppercase E with a digit after it is an exponent: "2E3" is 2000,
                    // while "2e" reads as 2 times e.
                    if (digits < text.Length && text[i] == 'E' && char.IsDigit(text[digits]))
                        i = SkipDigits(text, digits);
                    tokens.Add(new Token(TokenType.Constant, text.Substring(start, i - start)));
                }
                else if (char.IsLetter(c))
                {
                    // A run of letters is one name: "sinx" and "xy" are variables, not sin(x) or
                    // x*y.
                    while (i < text.Length && char.IsLetter(text[i]))
                        i++;
                    string name = text.Substring(start, i - start).ToLowerInvariant();
                    TokenType type;
                    tokens.Add(new Token(functions.TryGetValue(name, out type) ? type : TokenType.Variable, name));
                }
                else
                {
                    tokens.Add(new Token(Operator(c), c.ToString()));
                    i++;
                }
            }
            // The EOF sentinel lets lookahead read tokens[position] without a bounds check.
            tokens.Add(new Token(TokenType.EOF, ""));
            return tokens;
        }

        static int SkipDigits(string text, int i)
        {
            while (i < text.Length && char.IsDigit(text[i]))
                i++;
            return i;
        }

        static TokenType Operator(char c)
        {
            switch (c)
            {
                case '+': return TokenType.Plus;
                case '-': return TokenType.Minus;
                case '*': return TokenType.Multiply;
                case '/': return TokenType.Divide;
                case '^': return TokenType.Exponent;
                case '!': return TokenType.Factorial;
                case '(': return TokenType.OpenParen;
                case ')': return TokenType.CloseParen;
            }
            throw new FunctionParserException("Unknown character '" + c + "'.");
        }

        Token Next()
        {
            Token token = tokens[position];
            // Next stays on EOF, so reading past the end keeps returning EOF.
            if (token.Type != TokenType.EOF)
                position++;
            return token;
        }

        bool Accept(TokenType type)
        {
            if (tokens[position].Type != type)
                return false;
            position++;
            return true;
        }

        // sum := product (('+' | '-') product)*
        IExpression ParseSum()
        {
            IExpression left = ParseProduct();
            while (true)
            {
                // Left to right: 5-3-1 is (5-3)-1 = 1.
                if (Accept(TokenType.Plus))
                    left = new AddExpression(left, ParseProduct());
                else if (Accept(TokenType.Minus))
                    left = new SubtractExpression(left, ParseProduct());
                else
                    return left;
            }
        }

        // product := unary (('*' | '/') unary | power)*, a power after a factor being multiplied
        IExpression ParseProduct()
        {
            IExpression left = ParseUnary();
            while (true)
            {
                // Implied multiplication starts only at a name, "(" or a function, and takes a
                // power, not a unary: "2x^2" is 2*(x^2), and "2 3" is an error.
                TokenType next = tokens[position].Type;
                if (Accept(TokenType.Multiply))
                    left = new MultiplyExpression(left, ParseUnary());
                else if (Accept(TokenType.Divide))
                    left = new DivideExpression(left, ParseUnary());
                else if (next == TokenType.Variable || next == TokenType.OpenParen || functions.ContainsValue(next))
                    left = new MultiplyExpression(left, ParsePower());
                else
                    return left;
            }
        }

        // unary := '-' unary | power
        IExpression ParseUnary()
        {
            // Minus binds looser than ^: "-x^2" is -(x^2), and "--x" nests.
            if (Accept(TokenType.Minus))
                return new NegateExpression(ParseUnary());
            return ParsePower();
        }

        // power := primary '!'* ('^' unary)?
        IExpression ParsePower()
        {
            IExpression operand = ParsePrimary();
            // Factorials bind before ^: "3!^2" is 36.
            while (Accept(TokenType.Factorial))
                operand = new FactorialExpression(operand);
            // The exponent is read as a unary, so ^ groups to the right, 2^3^2 = 2^9 = 512, and
            // "2^-1" is allowed.
            if (Accept(TokenType.Exponent))
                return new PowerExpression(operand, ParseUnary());
            return operand;
        }

        // primary := number | name | function primary | '(' sum ')'
        IExpression ParsePrimary()
        {
            Token token = Next();
            switch (token.Type)
            {
                case TokenType.Constant:
                    try
                    {
                        return new ConstantExpression(double.Parse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture));
                    }
                    catch (Exception exception)
                    {
                        throw new FunctionParserException("\"" + token.Text + "\" is not a number.", exception);
                    }

                case TokenType.Variable:
                    // Names are lowercased, so "PI" is pi too; "pie" stays a variable.
                    if (token.Text == "pi")
                        return new ConstantExpression(Math.PI);
                    if (token.Text == "e")
                        return new ConstantExpression(Math.E);
                    return new VariableExpression(token.Text);

                case TokenType.OpenParen:
                    IExpression inner = ParseSum();
                    // Any token other than ")" here, EOF included, means the bracket was not
                    // closed.
                    if (Next().Type != TokenType.CloseParen)
                        throw new FunctionParserException("A bracket is not closed.");
                    return inner;

                case TokenType.EOF:
                    throw new FunctionParserException("An operand is missing.");
            }

            // The argument is a primary, so brackets are optional: "sin x^2" is (sin x)^2 and "sin
            // 2x" is sin(2)*x.
            if (functions.ContainsValue(token.Type))
                return new FunctionExpression(token.Type, ParsePrimary());

            throw new FunctionParserException("Unexpected \"" + token.Text + "\".");
        }

        /// <summary>
        /// The name FunctionParser reads a function by.
        /// </summary>
        internal static string NameOf(TokenType function)
        {
            foreach (KeyValuePair<string, TokenType> pair in functions)
                if (pair.Value == function)
                    return pair.Key;
            // Null for a kind that is not a function.
            return null;
        }

        /// <summary>
        /// The text of an operand, in brackets where its operator binds
        /// less than the precedence asked for: 1 + -, 2 * /, 3 unary minus, 4 ^, 5 the rest.
        /// </summary>
        internal static string Wrap(IExpression operand, int precedence)
        {
            // A negative constant counts as unary minus, so -3 is bracketed where a negation would
            // be, as in (-3)!.
            ConstantExpression constant = operand as ConstantExpression;
            int own = 5;
            if (operand is AddExpression || operand is SubtractExpression)
                own = 1;
            else if (operand is MultiplyExpression || operand is DivideExpression)
                own = 2;
            else if (operand is NegateExpression || constant != null && constant.Value < 0)
                own = 3;
            else if (operand is PowerExpression)
                own = 4;

            // Equal precedence gets no brackets, so callers pass a higher one for the side that
            // needs them, as in a/(b*c).
            return own < precedence ? "(" + operand + ")" : operand.ToString();
        }
    }
}
