/*
 * Full product record with type, category, unit, price group, trial period, product group and
 * industries; three optional parts carry Include tags.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ProductFull
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        /// <summary>
        /// The enum value, while productType holds the object with id, name and external system.
        /// </summary>
        public ProductTypeEnum type { get; set; }
        public bool isTaxable { get; set; }
        public bool isActive { get; set; }
        public bool isManualCancellationEnabled { get; set; }
        /// <summary>
        /// Plain DateTime, so no offset is kept, unlike the DateTimeOffset values in
        /// ProductAddonDto.
        /// </summary>
        public DateTime createdAt { get; set; }
        public DateTime updatedAt { get; set; }
        public ProductType productType { get; set; }
        public ProductCategoryDto category { get; set; }
        public UnitOfMeasureDto unitOfMeasure { get; set; }
        public PriceGroupDto priceGroup { get; set; }
        /// <summary>
        /// TrialPeriod gives the length as a number plus a period type string.
        /// </summary>
        public TrialPeriod trialPeriod { get; set; }
        public ValuesString productGroup { get; set; }
        public List<ProductIndustryDto> industries { get; set; }
        [Include("customFields")]
        public List<CustomFieldsByGroupingDto> customFields { get; set; }

        [Include("characteristics")]
        public Characteristics characteristics { get; set; }

        [Include("addons")]
        public IList<ProductAddonDto> addons { get; set; }
    }

    /// <summary>
    /// Industry as numeric id and name.
    /// </summary>
    public class ProductIndustryDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
