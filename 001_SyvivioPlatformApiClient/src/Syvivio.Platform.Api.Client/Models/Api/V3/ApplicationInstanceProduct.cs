namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// Pairs a product with its external id and free-form comments.
    /// </summary>
    public class ApplicationInstanceProduct
    {
        /// <summary>
        /// Comments of product
        /// </summary>    
        public string Comments { get; set; }

        /// <summary>
        /// ExternalId of product
        /// </summary>    
        public string ExternalId { get; set; }

        /// <summary>
        /// The product
        /// </summary>    
        public LiteProduct Product { get; set; }
    }
}
