/*
 * A document workspace; only its id is read, to address elements.
 */
namespace OnshapeWPF.Api.Client.Model
{
    public class OnshapeWorkspace
    {
        public string id { get; set; }
    }
}
