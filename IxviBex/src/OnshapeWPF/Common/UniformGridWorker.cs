/*
 * Keeps a uniform grid's column count in step with the available width, changing it by one per
 * call and raising PropertyChanged for Columns so a binding updates.
 */
using System.ComponentModel;

namespace OnshapeWPF.Common
{
    class UniformGridWorker: INotifyPropertyChanged
    {
        

        int columnsCount = 4;
        int panelWidth = 128;
        int padding = 10;
        int indent = 40;

        public int Columns
        {
            get => columnsCount;

            set 
            {
                // Returns early when the value is unchanged, so no redundant notification is
                // raised.
                if (columnsCount == value)
                    return;

                columnsCount = value;
                RaisePropertyChanged("Columns");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each column takes 128 + 10 = 138 plus a 40 indent. With 4 columns, widths 730–868 add
        /// one, widths at or below 592 remove one, and others leave the count unchanged. The method
        /// returns true only when the count changed.
        /// </summary>
        public bool uniformGridChanged(double width)
        {
            //Это при котором произошло добавление колонки
            var addColumnMinWidth = ((columnsCount + 1) * (panelWidth + padding)) + indent;
            //Это при котором произошло исчезновение колонки
            var addColumnMaxWidth = ((columnsCount + 2) * (panelWidth + padding)) + indent;

            if (width >= addColumnMinWidth && width <= addColumnMaxWidth)
            {
                ++Columns;
                return true;
            }
            else if (width <= (columnsCount * (panelWidth + padding)) + indent)
            {
                --Columns;
                return true;
            }

            return false;
        }
    }
}
