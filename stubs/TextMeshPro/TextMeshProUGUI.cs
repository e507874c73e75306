// Stand-in for TMPro.TextMeshProUGUI (TextMeshPro is not served here): keeps its text, size and colour; SetText fills
// TMP's {0}/{0:2} number placeholders.
using System;
using System.Globalization;
using System.Text;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        /// <summary>
        /// Only stored here: nothing is laid out or rendered, and the sizes and bounds that
        /// TextMeshPro measures from the text are absent.
        /// </summary>
        public string text { get; set; }

        public float fontSize { get; set; } = 36f;

        public float alpha
        {
            get { return color.a; }
            set
            {
                var c = color;
                c.a = value;
                color = c;
            }
        }

        public void SetText(string text)
        {
            this.text = text;
        }

        public void SetText(StringBuilder text)
        {
            this.text = text.ToString();
        }

        public void SetText(string format, float arg0)
        {
            text = Format(format, arg0);
        }

        public void SetText(string format, float arg0, float arg1)
        {
            text = Format(format, arg0, arg1);
        }

        // "{n}" is the n-th number (whole numbers without decimals), "{n:d}" the n-th with d decimals.
        private static string Format(string format, params float[] args)
        {
            var result = new StringBuilder();
            for (int i = 0; i < format.Length; i++)
            {
                int close = format[i] == '{' ? format.IndexOf('}', i) : -1;
                if (close > i)
                {
                    var spec = format.Substring(i + 1, close - i - 1).Split(':');
                    int index, decimals = -1;
                    if (int.TryParse(spec[0], out index) && index >= 0 && index < args.Length
                        && (spec.Length == 1 || int.TryParse(spec[1], out decimals)))
                    {
                        result.Append(FormatNumber(args[index], decimals));
                        i = close;
                        continue;
                    }
                }
                result.Append(format[i]);
            }
            return result.ToString();
        }

        private static string FormatNumber(float value, int decimals)
        {
            if (decimals >= 0)
            {
                return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
            }
            if (value == Math.Floor(value) && Math.Abs(value) < 1e15)
            {
                return ((long)value).ToString(CultureInfo.InvariantCulture);
            }
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
