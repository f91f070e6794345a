namespace OnshapeWPF.Api.ConsoleApp
{
    /// <summary>
    /// One option a Command accepts, such as BASE_URI or TOKEN (the keys of ParsedCommandLine.Options).
    /// </summary>
    class CommandOption
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
