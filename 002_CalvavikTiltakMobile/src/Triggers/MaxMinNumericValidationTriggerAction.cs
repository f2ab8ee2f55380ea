/*
 * Keeps a numeric Entry within optional bounds. Each time the trigger fires, leading zeros are
 * stripped, an emptied field becomes "0", an integer out of range is clamped to MaxValue or
 * MinValue, and text that does not parse is replaced with the last accepted value. That value is
 * held in _prevValue between calls.
 */
using System;

using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Triggers
{
    public class MaxMinNumericValidationTriggerAction : TriggerAction<Entry>
    {
        /// <summary>
        /// Last text that parsed as an integer. It starts empty, so input that fails to parse
        /// before any value was accepted clears the field.
        /// </summary>
        private string _prevValue = string.Empty;

        public int? MaxValue { get; set; }
        public int? MinValue { get; set; }

        protected override void Invoke(Entry entry)
        {
            // For example, "007" becomes "7" and "000" becomes "0".
            entry.Text = TrimPrefixedZeros(entry.Text);

            if (entry.Text.Length == 0)
            {
                // This early return leaves _prevValue unchanged.
                entry.Text = "0";
                return;
            }

            if (int.TryParse(entry.Text, out var num))
            {
                if (IsAboveMax(num))
                {
                    entry.Text = MaxValue.Value.ToString();
                }

                if (IsBelowMin(num))
                {
                    entry.Text = MinValue.Value.ToString();
                }
            }
            else
            {
                // Text such as "12a", or a lone "-", is replaced with the last accepted value.
                entry.Text = _prevValue;
                return;
            }

            _prevValue = entry.Text;
        }

        private string TrimPrefixedZeros(string num)
        {
            if (string.IsNullOrEmpty(num))
            {
                return num;
            }

            var result = num.TrimStart('0');

            if (result.Length == 0)
            {
                return "0";
            }

            return result;
        }

        private bool IsAboveMax(int num)
        {
            if (MaxValue != null)
            {
                return num > MaxValue.Value;
            }

            return false;
        }

        private bool IsBelowMin(int num)
        {
            if (MinValue != null)
            {
                return num < MinValue.Value;
            }

            return false;
        }
    }
}
