namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// Read shape, the only one of the three that carries an Id.
    /// </summary>
    public class CountryState
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    /// <summary>
    /// Both members are marked required; there is no Id to send.
    /// </summary>
    public class CountryStateCreate
    {
        /// <summary>
        /// State Name [Required]
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// State Code [Required]
        /// </summary>
        public string Code { get; set; }
    }

    /// <summary>
    /// Same members as CountryStateCreate, neither marked required.
    /// </summary>
    public class CountryStatePatch
    {
        /// <summary>
        ///  State Name 
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// State Code 
        /// </summary>
        public string Code { get; set; }
    }
}
