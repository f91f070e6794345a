namespace OnshapeWPF.Api.Client.Model
{
    public class OnshapeWorkspace
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
