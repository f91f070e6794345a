namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// The signed-in user (session info).
    /// </summary>
    public class OnshapeUser
    {
        public string name { get; set; }
    }
}
