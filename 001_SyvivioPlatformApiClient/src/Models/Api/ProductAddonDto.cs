/*
 * Add-on product shapes: ProductAddonDto describes one add-on with its type, category, unit, price
 * group, industries, characteristics and grouped custom fields, and ProductFull lists these under
 * addons. The Lite classes are reduced id and name forms; their ids are Guids except LiteIndustry,
 * which uses an int.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ProductAddonDto
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public LiteProductType ProductType { get; set; }
        public LiteCategory category { get; set; }
        public LiteUnitOfMeasure UnitOfMeasure { get; set; }
        public LitePriceGroup PriceGroup { get; set; }
        public IEnumerable<LiteIndustry> Industries { get; set; }
        public bool IsTaxable { get; set; }
        public bool IsActive { get; set; }
        public bool IsManualCancellationEnabled { get; set; }
        /// <summary>
        /// DateTimeOffset here, while ProductFull keeps createdAt and updatedAt as DateTime.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
        public Characteristics characteristics { get; set; }
        public IEnumerable<CustomFieldsByGroupingDto> CustomFields { get; set; }
    }

    public class AddonProductTypeDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class LiteProductType
    {
        /// <summary>
        /// The only nullable id among these types, so the product type may arrive without one.
        /// </summary>
        public Guid? Id { get; set; }
        public string Name { get; set; }

    }

    public class LiteCategory
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class LiteUnitOfMeasure
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class LiteIndustry
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Characteristics
    {
        /// <summary>
        /// Groups are typed from the V3 CharacteristicsGroup model; ProductFull uses this same
        /// class.
        /// </summary>
        public IList<CharacteristicsGroup> Groups { get; set; }
    }
}
