namespace Edison.Model
{
    /// <summary>
    /// A company, known by the id that names its folder under the database path.
    /// </summary>
    public class Company
    {
        public Company(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }
    }
}
