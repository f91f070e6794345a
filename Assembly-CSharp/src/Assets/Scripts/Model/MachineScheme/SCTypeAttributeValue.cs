/*
 * Wraps an attribute value as text and converts it implicitly to and from string, long, float and
 * int. Numbers are stored through ToString and parsed back only when a numeric conversion is
 * requested. Equality compares text without regard to case, or compares numbers when the other
 * side is a boxed number.
 */
using System;

namespace Assets.Scripts.Model.MachineScheme
{
    public struct SCTypeAttributeValue
    {
        public string Value { get; }

        public SCTypeAttributeValue(string value)
        {
            Value = value;
        }

        public SCTypeAttributeValue(long value)
        {
            Value = value.ToString();
        }

        public SCTypeAttributeValue(float value)
        {
            // Both this ToString and the float.TryParse below use the current culture, so the text
            // form of a float depends on the culture.
            Value = value.ToString();
        }

        public static implicit operator SCTypeAttributeValue(string value)
        {
            return new SCTypeAttributeValue(value);
        }

        public static implicit operator SCTypeAttributeValue(long value)
        {
            return new SCTypeAttributeValue(value);
        }

        public static implicit operator SCTypeAttributeValue(float value)
        {
            return new SCTypeAttributeValue(value);
        }

        public static implicit operator string(SCTypeAttributeValue attribValue)
        {
            return attribValue.Value;
        }

        public static implicit operator long(SCTypeAttributeValue attribValue)
        {
            if (long.TryParse(attribValue.Value, out long result))
            {
                return result;
            }

            // Null, empty or non-numeric text yields -1, which cannot be told apart from a stored
            // -1.
            return -1;
        }

        public static implicit operator float(SCTypeAttributeValue attribValue)
        {
            if (float.TryParse(attribValue.Value, out float result))
            {
                return result;
            }

            return -1;
        }

        public static implicit operator int(SCTypeAttributeValue attribValue)
        {
            if (int.TryParse(attribValue.Value, out int result))
            {
                return result;
            }

            return -1;
        }

        public static bool operator ==(SCTypeAttributeValue firstVal, SCTypeAttributeValue secondVal)
        {
            // Boxes the second operand and uses the struct branch of Equals.
            return firstVal.Equals(secondVal);
        }

        public static bool operator !=(SCTypeAttributeValue firstVal, SCTypeAttributeValue secondVal)
        {
            return !firstVal.Equals(secondVal);
        }

        public override bool Equals(object otherVal)
        {
            if (otherVal is SCTypeAttributeValue)
            {
                var otherValue = (SCTypeAttributeValue)otherVal;
                // If either side is null, the values are equal only when both are null; otherwise
                // "Steel" equals "STEEL".
                return Value == null || otherValue.Value == null ? Value == otherValue.Value : Value.Equals(otherValue.Value, StringComparison.CurrentCultureIgnoreCase);
            }
            else if (Value != null && otherVal != null && otherVal is string)
            {
                return Value.Equals((string)otherVal, StringComparison.CurrentCultureIgnoreCase);
            }
            else if (Value != null && otherVal != null && otherVal is long)
            {
                // Parses this value first, so a value of "abc" becomes -1 and equals a boxed -1L.
                return (long)this == (long)otherVal;
            }
            else if (Value != null && otherVal != null && otherVal is float)
            {
                return (float)this == (float)otherVal;
            }
            else if (Value != null && otherVal != null && otherVal is int)
            {
                return (int)this == (int)otherVal;
            }

            // Any other argument type returns false, as does a null argument or a null Value.
            return false;
        }

        /// <summary>
        /// Its Value is null, so it equals only values whose Value is also null, including default
        /// instances.
        /// </summary>
        public static SCTypeAttributeValue Undefined = new SCTypeAttributeValue(null);
    }
}
