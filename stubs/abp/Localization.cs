// Stand-in for ABP's localization packages (Volo.Abp.Localization, Volo.Abp.UI), which the
// registry does not serve: the resource list that modules add to and extend.
using System;
using System.Collections.Generic;

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public Dictionary<Type, LocalizationResource> Resources { get; } = new Dictionary<Type, LocalizationResource>();
    }

    public class LocalizationResource
    {
        public string DefaultCultureName { get; set; }
        public List<Type> BaseResourceTypes { get; } = new List<Type>();

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }
    }

    public static class LocalizationResourceDictionaryExtensions
    {
        /// <summary>
        /// Adding the same resource type twice replaces the entry in this stub, whereas ABP's
        /// resource dictionary throws.
        /// </summary>
        public static LocalizationResource Add<TResource>(this Dictionary<Type, LocalizationResource> resources, string defaultCultureName) =>
            resources[typeof(TResource)] = new LocalizationResource { DefaultCultureName = defaultCultureName };

        public static LocalizationResource Get<TResource>(this Dictionary<Type, LocalizationResource> resources) =>
            resources.TryGetValue(typeof(TResource), out var resource) ? resource : throw new AbpException("No localization resource " + typeof(TResource).Name);
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}
