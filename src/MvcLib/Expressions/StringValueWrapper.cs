namespace Fenlalio.CommonLibrary.MvcLib.Expressions
{
    /// <summary>
    /// A string value given to a view element.
    /// </summary>
    public class StringValueWrapper
    {
        public string Value { get; }

        public bool HasValue
        {
            get { return Value != null; }
        }

        public StringValueWrapper(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
