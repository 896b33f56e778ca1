namespace WinGuiV5.Converters
{
    /// <summary>
    /// A group key that shows as text but keeps the bool it was made from.
    /// </summary>
    public class BoolToStringReturnValue
    {
        private readonly bool innerValue;
        private readonly string text;

        public BoolToStringReturnValue(bool innerValue, string text)
        {
            this.innerValue = innerValue;
            this.text = text;
        }

        public bool GetInnerValue() => innerValue;

        public override string ToString() => text;
    }
}
