namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// Writes objects as JSON text and reads them back, over Newtonsoft.Json.
    /// </summary>
    public class JsonSerializer
    {
        public string Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        public T Deserialize<T>(string value)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value);
        }
    }
}
