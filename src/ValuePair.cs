namespace WashGUI_ArcMap10
{
    /// <summary>
    /// A value shown in a list under its own text; ToString gives the text, so a ComboBox shows it.
    /// </summary>
    public class ValuePair
    {
        private object _Value;
        private string _Text;

        public ValuePair(object value, string text)
        {
            _Value = value;
            _Text = text;
        }

        public object Value
        {
            get { return _Value; }
        }

        public override string ToString()
        {
            return _Text;
        }
    }
}
