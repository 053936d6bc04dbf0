/*
 * Turns each COMPU_METHOD, looked up by name, into a scaling object. The constructor indexes
 * methods and conversion tables by name once. Create then dispatches on the method's conversion
 * type, Unit returns its unit text, and VerbalTables lists every COMPU_VTAB and COMPU_VTAB_RANGE.
 * RAT_FUNC is tested for linearity exactly from its coefficients. A FORM formula is tested by
 * evaluating it at raw values 0, 1, 2 and 1000, and a formula that fails becomes a sampled table.
 * A2lFormula parses and evaluates those formulas by recursive descent, re-reading the text on
 * every Evaluate call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>
    /// The conversions of an ASAP2 module (COMPU_METHOD with its COMPU_TAB, COMPU_VTAB and COMPU_VTAB_RANGE), turned into
    /// the scalings of the acquisition model through the engine's factory: IDENTICAL and LINEAR (and a RAT_FUNC or FORM
    /// that is linear) give a factor and offset; TAB_INTP and TAB_NOINTP an interpolation table; TAB_VERB a verbal table;
    /// a non-linear RAT_FUNC or FORM an interpolation table sampled over the signal's physical range.
    /// </summary>
    internal class A2lConversion
    {
        /// <summary>
        /// Sampled tables take 64 points, the first at the range start and the last at its end.
        /// </summary>
        private const int SamplePoints = 64;
        /// <summary>
        /// Both dictionaries are keyed by name, so a later block of the same name replaces an
        /// earlier one.
        /// </summary>
        private readonly Dictionary<string, A2lBlock> methods = new Dictionary<string, A2lBlock>();
        private readonly Dictionary<string, A2lBlock> tables = new Dictionary<string, A2lBlock>();

        public A2lConversion(A2lBlock module)
        {
            foreach (A2lBlock block in module.All("COMPU_METHOD"))
            {
                methods[block.Text(0)] = block;
            }
            foreach (A2lBlock block in module.Blocks)
            {
                // All three table kinds share one dictionary, so a COMPU_TAB and a COMPU_VTAB with
                // the same name collide and the later one wins.
                if (block.Name == "COMPU_TAB" || block.Name == "COMPU_VTAB" || block.Name == "COMPU_VTAB_RANGE")
                {
                    tables[block.Text(0)] = block;
                }
            }
        }

        /// <summary>The verbal tables of the module by name, as the importer interface lists them.</summary>
        public Dictionary<string, IVTabImporter> VerbalTables()
        {
            Dictionary<string, IVTabImporter> result = new Dictionary<string, IVTabImporter>();
            foreach (A2lBlock table in tables.Values)
            {
                // A COMPU_TAB is numeric and has no verbal entries to list.
                if (table.Name == "COMPU_TAB")
                {
                    continue;
                }
                CompuVTabScalingImporter vtab = new CompuVTabScalingImporter { Identifier = table.Text(0), Comment = table.Text(1) };
                FillVerbalTable(vtab, table);
                result[vtab.Identifier] = vtab;
            }
            return result;
        }

        /// <summary>
        /// Word 4 of a COMPU_METHOD is its unit. An unknown method name yields an empty string,
        /// which SetCommon uses when no PHYS_UNIT is given.
        /// </summary>
        public string Unit(string method)
        {
            A2lBlock block;
            return methods.TryGetValue(method, out block) ? block.Text(4) : string.Empty;
        }

        /// <summary>The scaling of the named conversion for the signal; NO_COMPU_METHOD and IDENTICAL give factor 1 and offset 0.</summary>
        public IScaling Create(string method, ISignal signal, IAcquisitionFactory factory, double physMin, double physMax)
        {
            A2lBlock block;
            // An empty, NO_COMPU_METHOD or unknown name gives an identity scaling instead of an
            // error.
            if (string.IsNullOrEmpty(method) || method == "NO_COMPU_METHOD" || !methods.TryGetValue(method, out block))
            {
                return FactorOffset(factory, 1, 0);
            }
            // Word 2 of a COMPU_METHOD is its conversion type.
            switch (block.Text(2))
            {
                case "IDENTICAL":
                    return FactorOffset(factory, 1, 0);
                case "LINEAR":
                    {
                        A2lWord a = block.After("COEFFS_LINEAR");
                        if (a == null)
                        {
                            throw new A2lFormatException(string.Format("COMPU_METHOD {0}: COEFFS_LINEAR missing", method), block.Line);
                        }
                        // The first COEFFS_LINEAR word is the factor and the second the offset, so
                        // "COEFFS_LINEAR 0.5 -10" maps raw 40 to physical 10.
                        return FactorOffset(factory, a.Number, block.After("COEFFS_LINEAR", 2).Number);
                    }
                case "RAT_FUNC":
                    {
                        if (block.After("COEFFS") == null)
                        {
                            throw new A2lFormatException(string.Format("COMPU_METHOD {0}: COEFFS missing", method), block.Line);
                        }
                        double[] c = new double[6];
                        for (int i = 0; i < 6; i++)
                        {
                            // After with index i+1 reads the i-th word after COEFFS, filling the
                            // coefficients a to f in order.
                            c[i] = block.After("COEFFS", i + 1).Number;
                        }
                        // raw = (a*x^2 + b*x + c) / (d*x^2 + e*x + f), x physical
                        if (c[0] == 0 && c[3] == 0 && c[4] == 0 && c[1] != 0)
                        {
                            // Inverting raw = (b*x + c)/f gives x = (f/b)*raw - c/b. For example,
                            // COEFFS 0 2 4 0 0 1 gives factor 0.5 and offset -2.
                            return FactorOffset(factory, c[5] / c[1], -c[2] / c[1]);
                        }
                        // A non-linear RAT_FUNC is sampled over the physical range. The function
                        // yields raw values, so inputIsPhysical swaps key and value in the table.
                        return Sampled(factory, signal, physMin, physMax, true,
                            x => (c[0] * x * x + c[1] * x + c[2]) / (c[3] * x * x + c[4] * x + c[5]));
                    }
                case "FORM":
                    {
                        A2lBlock formula = block.Block("FORMULA");
                        if (formula == null)
                        {
                            throw new A2lFormatException(string.Format("COMPU_METHOD {0}: FORMULA missing", method), block.Line);
                        }
                        A2lFormula f = new A2lFormula(formula.Text(0), formula.Line);
                        // The formula is linear when its second difference over 0, 1 and 2
                        // vanishes and its value at 1000 matches the extrapolated line. For
                        // example, "X*0.1+5" gives 5, 5.1, 5.2 and 105, so factor 0.1 and offset
                        // 5. "X*X" gives 0, 1, 4 and fails the test.
                        double f0 = f.Evaluate(0), f1 = f.Evaluate(1), f2 = f.Evaluate(2);
                        if (Math.Abs((f2 - f1) - (f1 - f0)) < 1e-9 * Math.Max(1, Math.Abs(f1 - f0)) && Math.Abs(f.Evaluate(1000) - (f0 + 1000 * (f1 - f0))) < 1e-6 * Math.Max(1, Math.Abs(f1 - f0) * 1000))
                        {
                            return FactorOffset(factory, f1 - f0, f0);
                        }
                        // The formula's input is the raw value: an integer's whole range, a float's range between the limits.
                        bool isFloat = signal.DataType.IsFloat();
                        return Sampled(factory, signal, isFloat ? physMin : RawMin(signal), isFloat ? physMax : RawMax(signal), false, f.Evaluate);
                    }
                case "TAB_INTP":
                case "TAB_NOINTP":
                    {
                        // Passing "COMPU_TAB" makes Table reject a reference to a verbal table.
                        A2lBlock table = Table(block, "COMPU_TAB");
                        ICompuTabScaling tab = factory.CreateCompuTabScaling(signal);
                        tab.TransformationMode = TransformationMode.InterpolationTable;
                        // COMPU_TAB words are name, comment, type, count, then raw/physical pairs.
                        // With count 2, the pairs are words 4 and 5, then 6 and 7.
                        int count = (int)table.Number(3);
                        for (int i = 0; i < count; i++)
                        {
                            tab[table.Number(4 + 2 * i)] = table.Number(5 + 2 * i);
                        }
                        return tab;
                    }
                case "TAB_VERB":
                    {
                        // The table mode is chosen from the kind of the referenced table block,
                        // not from the method.
                        A2lBlock table = Table(block, null);
                        IVTabScaling vtab = factory.CreateVTabScaling(signal);
                        vtab.TransformationMode = table.Name == "COMPU_VTAB_RANGE" ? TransformationMode.VerbalTableRange : TransformationMode.VerbalTable;
                        FillVerbalTable(vtab, table);
                        return vtab;
                    }
                default:
                    throw new A2lFormatException(string.Format("COMPU_METHOD {0}: conversion type {1} is unknown", method, block.Text(2)), block.Line);
            }
        }

        /// <summary>
        /// Resolves the method's COMPU_TAB_REF. It throws when the keyword is missing, the name is
        /// unknown, or the block is not of the requested kind; a null kind accepts any table.
        /// </summary>
        private A2lBlock Table(A2lBlock method, string kind)
        {
            string name = method.TextAfter("COMPU_TAB_REF", null);
            A2lBlock table;
            if (name == null || !tables.TryGetValue(name, out table) || (kind != null && table.Name != kind))
            {
                throw new A2lFormatException(string.Format("COMPU_METHOD {0}: table {1} not found", method.Text(0), name), method.Line);
            }
            return table;
        }

        /// <summary>
        /// A COMPU_VTAB lists its count at word 3 and then value/text pairs from word 4. A
        /// COMPU_VTAB_RANGE lists its count at word 2 and then min/max/text triples from word 3, so
        /// its second entry reads words 6, 7 and 8.
        /// </summary>
        private static void FillVerbalTable(IVTabScaling vtab, A2lBlock table)
        {
            bool range = table.Name == "COMPU_VTAB_RANGE";
            int count = (int)table.Number(range ? 2 : 3);
            int first = range ? 3 : 4;
            int size = range ? 3 : 2;
            for (int i = 0; i < count; i++)
            {
                IVTabRangeEntry entry = vtab.CreateNewEntry();
                entry.SensorMin = table.Number(first + size * i);
                // A plain verbal entry covers a single value, so its maximum equals its minimum.
                entry.SensorMax = range ? table.Number(first + size * i + 1) : entry.SensorMin;
                entry.DisplayText = table.Text(first + size * i + size - 1);
            }
            // DefaultText stays null when no DEFAULT_VALUE is present.
            vtab.DefaultText = table.TextAfter("DEFAULT_VALUE", null);
        }

        private static IFactorOffsetScaling FactorOffset(IAcquisitionFactory factory, double factor, double offset)
        {
            IFactorOffsetScaling scaling = factory.CreateFactorOffsetScaling();
            scaling.TransformationMode = TransformationMode.FactorOffset;
            scaling.Factor = factor;
            scaling.Offset = offset;
            return scaling;
        }

        /// <summary>An interpolation table raw to physical, sampled over [from, to] of the function's input.</summary>
        private static ICompuTabScaling Sampled(IAcquisitionFactory factory, ISignal signal, double from, double to, bool inputIsPhysical, Func<double, double> function)
        {
            ICompuTabScaling tab = factory.CreateCompuTabScaling(signal);
            tab.TransformationMode = TransformationMode.InterpolationTable;
            for (int i = 0; i < SamplePoints; i++)
            {
                // x steps evenly as from + (to - from) * i / 63. For example, the range 0 to 126
                // gives 0, 2, 4 and so on up to 126.
                double x = from + (to - from) * i / (SamplePoints - 1);
                double y = function(x);
                // Points where the function is undefined, such as log of 0 or a zero denominator,
                // are left out of the table.
                if (double.IsNaN(y) || double.IsInfinity(y))
                {
                    continue;
                }
                // The table is always keyed by the raw value. For RAT_FUNC the computed y is raw;
                // for FORM the sampled x is raw.
                if (inputIsPhysical)
                {
                    tab[y] = x;
                }
                else
                {
                    tab[x] = y;
                }
            }
            return tab;
        }

        private static double RawMin(ISignal signal)
        {
            // A signed 16-bit raw value starts at -32768; an unsigned one starts at 0.
            return signal.IsSigned ? -Math.Pow(2, signal.BitCount - 1) : 0;
        }

        private static double RawMax(ISignal signal)
        {
            // The unsigned exponent is capped at 53, so an 8-bit unsigned value ends at 255, while
            // 64-bit unsigned values are sampled only up to 2^53 - 1.
            return signal.IsSigned ? Math.Pow(2, signal.BitCount - 1) - 1 : Math.Pow(2, Math.Min(signal.BitCount, 53)) - 1;
        }
    }

    /// <summary>
    /// A FORMULA of a COMPU_METHOD: numbers, X or X1 (the raw value), + - * / ^, parentheses and the ASAP2 functions
    /// sqrt, exp, log (natural), log10, abs, sin, cos, tan, asin, acos, atan, sinh, cosh, tanh, pow.
    /// </summary>
    internal class A2lFormula
    {
        private readonly string text;
        private readonly int line;
        /// <summary>
        /// pos and x are shared by every parse method and reset by Evaluate, so an instance
        /// evaluates one value at a time.
        /// </summary>
        private int pos;
        private double x;

        public A2lFormula(string text, int line)
        {
            this.text = text;
            this.line = line;
            // Evaluating once at construction makes a malformed formula throw with the block's
            // line, before any value is needed.
            Evaluate(1);
        }

        /// <summary>
        /// Evaluate parses the whole text for each call. Anything left after a complete expression,
        /// as in "X 2", raises the fault.
        /// </summary>
        public double Evaluate(double raw)
        {
            x = raw;
            pos = 0;
            double value = Sum();
            Skip();
            if (pos < text.Length)
            {
                throw Fault();
            }
            return value;
        }

        /// <summary>
        /// Addition and subtraction bind loosest and associate to the left, so "8-2-1" gives 5.
        /// </summary>
        private double Sum()
        {
            double value = Product();
            while (true)
            {
                Skip();
                if (Take('+')) value += Product();
                else if (Take('-')) value -= Product();
                else return value;
            }
        }

        private double Product()
        {
            double value = Power();
            while (true)
            {
                Skip();
                if (Take('*')) value *= Power();
                else if (Take('/')) value /= Power();
                else return value;
            }
        }

        /// <summary>
        /// ^ associates to the right through the recursive call, so "2^3^2" gives 512. Unary signs
        /// are read inside Unary first, so "-2^2" gives 4.
        /// </summary>
        private double Power()
        {
            double value = Unary();
            Skip();
            return Take('^') ? Math.Pow(value, Power()) : value;
        }

        private double Unary()
        {
            Skip();
            if (Take('-')) return -Unary();
            if (Take('+')) return Unary();
            if (Take('('))
            {
                double value = Sum();
                Skip();
                if (!Take(')')) throw Fault();
                return value;
            }
            int start = pos;
            // A number starts with a digit or a dot and runs over letters and digits, so "0x1F"
            // and "1e-3" are read as one word. A sign continues the word only after e or E outside
            // a 0x literal, which makes "0x1e-1" stop before the minus. TryNumber decides whether
            // the word is valid.
            if (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
            {
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '.'
                    || ((text[pos] == '+' || text[pos] == '-') && (text[pos - 1] == 'e' || text[pos - 1] == 'E') && !text.Substring(start, pos - start).StartsWith("0x"))))
                {
                    pos++;
                }
                double number;
                if (!A2lWord.TryNumber(text.Substring(start, pos - start), out number)) throw Fault();
                return number;
            }
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_'))
            {
                pos++;
            }
            // Names are lowercased, so X, x, X1 and x1 all yield the raw value.
            string name = text.Substring(start, pos - start).ToLowerInvariant();
            if (name == "x" || name == "x1")
            {
                return x;
            }
            Skip();
            // Any other name must be a function call. The optional second argument is used only by
            // pow, as in "pow(X,2)"; one-argument functions ignore it.
            if (name.Length == 0 || !Take('(')) throw Fault();
            double arg = Sum();
            double arg2 = 0;
            Skip();
            if (Take(','))
            {
                arg2 = Sum();
                Skip();
            }
            if (!Take(')')) throw Fault();
            switch (name)
            {
                case "sqrt": return Math.Sqrt(arg);
                case "exp": return Math.Exp(arg);
                case "log": return Math.Log(arg);
                case "log10": return Math.Log10(arg);
                case "abs": return Math.Abs(arg);
                case "sin": return Math.Sin(arg);
                case "cos": return Math.Cos(arg);
                case "tan": return Math.Tan(arg);
                case "asin": return Math.Asin(arg);
                case "acos": return Math.Acos(arg);
                case "atan": return Math.Atan(arg);
                case "sinh": return Math.Sinh(arg);
                case "cosh": return Math.Cosh(arg);
                case "tanh": return Math.Tanh(arg);
                case "pow": return Math.Pow(arg, arg2);
                default: throw Fault();
            }
        }

        private void Skip()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }

        private bool Take(char c)
        {
            if (pos < text.Length && text[pos] == c)
            {
                pos++;
                return true;
            }
            return false;
        }

        private A2lFormatException Fault()
        {
            // The reported position is 1-based, with pos pointing at the character where reading
            // stopped.
            return new A2lFormatException(string.Format(CultureInfo.InvariantCulture, "formula \"{0}\" cannot be read at position {1}", text, pos + 1), line);
        }
    }
}
