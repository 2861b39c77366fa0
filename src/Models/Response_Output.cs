/*
 * Reply body holding a result text, a code and an id.
 */
namespace MedDeliver.Models
{
    public class Response_Output
    {
        public string Result { get; set; }
        public string Code { get; set; }
        public int id { get; set; }
    }
}
