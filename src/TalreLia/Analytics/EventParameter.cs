namespace TalreLia.Analytics
{
    /// <summary>
    /// One named value of an event logged by name. Empty stands for no parameter.
    /// </summary>
    public class EventParameter
    {
        public static readonly EventParameter Empty = new EventParameter(null, null);

        public EventParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
