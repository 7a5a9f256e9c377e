/*
 * Holds the single Result string of a response, keyed for Swan's JSON formatter.
 */
using Swan.Formatters;
namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ResEcho
    {
        [JsonProperty("Result")]
        public string Result { get; set; }
    }
}
