using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;

namespace Assets.Scripts.Model.Assembly
{
    /// <summary>
    /// Конвертируемое значение с поддержкой единиц измерения
    /// </summary>
    public class ConvertableUnitsValue
    {
        private Assembly.Units m_Units { get; set; }

        /// <summary>
        /// Возвращает или задаёт единицы измерения, помещанные конвертору
        /// </summary>
        public Assembly.Units Units
        {
            get => m_Units;
            set
            {
                // Changing the units converts the stored value into them, e.g. 0.5 millimetres
                // switched to metres becomes the value expressed in metres; setting the same units
                // leaves the value as is.
                if (m_Units != value)
                {
                    Value = ConvertTo(value);
                }

                // The units are stored after conversion because ConvertTo reads the old units from
                // this field.
                m_Units = value;
            }
        }

        /// <summary>
        /// Возвращает или задаёт значение, переводимое в выбранные единицы
        /// </summary>
        public float Value { get; private set; }

        /// <summary>
        /// Вернуть значение, переведённое в переданные единицы измерения
        /// </summary>
        /// <param name="units">Единицы измерения, для значения</param>
        public float GetValue(Assembly.Units units)
        {
            return ConvertTo(units);
        }

        /// <summary>
        /// Установить переданное значение в единицах измерения помещенных конвертору
        /// </summary>
        /// <param name="value">Переданное значение для конвертации</param>
        public void SetValue(float value)
        {
            // The value is taken as already being in the current units; no conversion happens.
            Value = value;
        }

        /// <summary>
        /// Установить переданное значение в конкретных единицах измерения конвертору
        /// </summary>
        /// <param name="units">Единицы измерения</param>
        /// <param name="value">Переданное значение для конвертации</param>
        public void SetValue(Assembly.Units units, float value)
        {
            // Writes the backing field directly so the old value is not converted; units and value
            // are replaced together.
            m_Units = units;
            Value = value;
        }

        private float ConvertTo(Assembly.Units newUnit)
        {
            // Rounding depends on the target: inches keep 5 decimals, metres and millimetres keep
            // 3.
            if (Units == newUnit)
            {
                return Value;
            }

            if (newUnit == Assembly.Units.Inches)
            {
                if (Units == Assembly.Units.Meter)
                {
                    return MathUtils.RoundFloat(Value * PublicConstants.MetricToInches, 5);
                }
                else if (Units == Assembly.Units.MilliMeter)
                {
                    return MathUtils.RoundFloat(Value * PublicConstants.MllimeterToInches, 5);
                }
            }
            else if (newUnit == Assembly.Units.Meter)
            {
                if (Units == Assembly.Units.Inches)
                {
                    return MathUtils.RoundFloat(Value / PublicConstants.MetricToInches, 3);
                }
                else if (Units == Assembly.Units.MilliMeter)
                {
                    return MathUtils.RoundFloat(Value * PublicConstants.MllimeterToMetres, 3);
                }
            }
            else if (newUnit == Assembly.Units.MilliMeter)
            {
                if (Units == Assembly.Units.Inches)
                {
                    return MathUtils.RoundFloat(Value / PublicConstants.MllimeterToInches, 3);
                }
                else if (Units == Assembly.Units.Meter)
                {
                    return MathUtils.RoundFloat(Value / PublicConstants.MllimeterToMetres, 3);
                }
            }

            // Any pair of units not handled above returns the value unchanged, without conversion.
            return Value;
        }

        /// <summary>
        /// Конструктор конвертера
        /// </summary>
        /// <param name="units">Единицы измерения для значения</param>
        /// <param name="value">Значение для конвертации</param>
        public ConvertableUnitsValue(Assembly.Units units, float value)
        {
            // Units is set while Value is still 0, so the conversion in the setter only affects
            // zero and the given value is assigned afterwards in these units.
            Units = units;
            Value = value;
        }

        /// <summary>
        /// Конструктор конвертера
        /// </summary>
        public ConvertableUnitsValue()
        {
        }
    }
}
