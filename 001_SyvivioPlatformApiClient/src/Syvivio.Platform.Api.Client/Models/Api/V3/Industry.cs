namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// IsDefault is a plain bool, so it reads false when the payload omits it.
    /// </summary>
    public class IndustryV3
    {
        /// <summary>
        /// Id of the industry
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Industry name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Default industry
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
