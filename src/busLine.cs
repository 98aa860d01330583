/*
 * A city-independent copy of one bus row, filled by convertBusLine so the selection handlers need
 * not know the row's table.
 */
namespace CNBus
{
    public class busLine
    {
        private string _line;
        public string Line
        {
            get { return _line; }
            set { this._line = value; }
        }

        private string _cont;
        public string Cont
        {
            get { return _cont; }
            set { this._cont = value; }
        }


        private int _number;
        public int Number
        {
            get { return _number; }
            set { this._number = value; }
        }


    }
}
