/*
 * Custom field value to save, keyed by the field's numeric id.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class CustomFieldValueSave
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
