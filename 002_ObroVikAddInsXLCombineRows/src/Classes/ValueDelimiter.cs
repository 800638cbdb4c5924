/*
 * Describes a delimiter that joins a list of values into one string. Value is the text inserted
 * between values, or a format string for aggregate functions, while Text is the display name and
 * the form that gets persisted. Equality compares Text, or Text and Value against a plain string,
 * while GetHashCode stays reference-based.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [ComVisible(false)]
    public class ValueDelimiter
    {
        public string Text { get; private set; }
        public string Value { get; private set; }
        public int OrderIndex { get; private set; }

        public bool IsUserDefined { get; set; }
        public bool IsAgregateFunction { get; set; }

        /// <summary>
        /// The first argument becomes Value and the second becomes Text.
        /// </summary>
        public ValueDelimiter(string delimiter, string text, int orderIndex, bool isUserDefined = false, bool isAgregateFunction = false)
        {
            this.Value = delimiter;
            this.Text = text;
            this.OrderIndex = orderIndex;
            this.IsUserDefined = isUserDefined;
            this.IsAgregateFunction = isAgregateFunction;
        }

        /// <summary>
        /// Puts Value between each pair of values: ["a","b","c"] with ";" gives "a;b;c". An empty
        /// list gives "". For an aggregate function, the values are joined with commas and placed
        /// into Value as a format string: if Value were "=SUM({0})", ["1","2"] gives "=SUM(1,2)".
        /// </summary>
        public string ApplyDelimiters(List<string> values)
        {
            const string userFunctionDavaDelimiter = ",";
            
            StringBuilder _sb = new StringBuilder(2000);

            _sb.Length = 0;
            bool hasPrevious = false;

            foreach (string value in values)
            {
                if (hasPrevious)
                    _sb.Append(IsAgregateFunction ? userFunctionDavaDelimiter : this.Value);
                _sb.Append(value);
                hasPrevious = true;
            }

            string str = _sb.ToString();

            if (this.IsAgregateFunction)
                str = string.Format(this.Value, str);

            return str;
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Substring match against lower-cased Text and then lower-cased Value. The argument itself
        /// is used as given, without lower-casing.
        /// </summary>
        public bool Find(string text)
        {
            if (!string.IsNullOrEmpty(this.Text) && this.Text.ToLower().Contains(text)) return true;
            if (!string.IsNullOrEmpty(this.Value) && this.Value.ToLower().Contains(text)) return true;
            return false;
        }

        /// <summary>
        /// A string is equal when it matches Text or Value. Another ValueDelimiter is equal on Text
        /// alone, so two delimiters with the same Text but different Values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is string)
            {
                if (this.Text == obj.ToString() || this.Value == obj.ToString())
                    return true;
            }

            if (obj is ValueDelimiter && (this.Text == (obj as ValueDelimiter).Text))
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Kind of a built-in delimiter; the value is the delimiter's OrderIndex.
    /// </summary>
    public enum ValueDelimiterKind
    {
        vdkSemicolon,
        vdkComma,
        vdkFullStop,
        vdkSpace,
        vdkNewline,
        vdkAggregateFunctionsAverage,
        vdkAggregateFunctionsCount,
        vdkAggregateFunctionsMax,
        vdkAggregateFunctionsMin,
        vdkAggregateFunctionsProduct,
        vdkAggregateFunctionsStDevP,
        vdkAggregateFunctionsStDevS,
        vdkAggregateFunctionsSum
    }
}
