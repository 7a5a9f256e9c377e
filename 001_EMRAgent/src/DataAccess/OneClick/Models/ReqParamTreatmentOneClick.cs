/*
 * Describes one treatment entry in JSON: abseq, payment and seq are ints that serialize as 0 when
 * unset, never null, while tdate, txtype and txname are strings.
 */
using Newtonsoft.Json;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ReqParamTreatmentOneClick
    {
        [JsonProperty("abseq")]
        public int abseq { get; set; }

        [JsonProperty("payment")]
        public int payment { get; set; }

        [JsonProperty("seq")]
        public int seq { get; set; }

        [JsonProperty("tdate")]
        public string tdate { get; set; }

        [JsonProperty("txtype")]
        public string txtype { get; set; }

        [JsonProperty("txname")]
        public string txname { get; set; }

    }
}
