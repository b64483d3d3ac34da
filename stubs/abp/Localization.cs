// Stand-in for ABP's localization packages (Volo.Abp.Localization, Volo.Abp.UI), which the
// registry does not serve: the resource list that modules add to and extend.
using System;
using System.Collections.Generic;

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new LocalizationResourceDictionary();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCultureName = null)
        {
            var resource = new LocalizationResource(typeof(TResource), defaultCultureName);
            Add(typeof(TResource), resource);
            return resource;
        }

        public LocalizationResource Get<TResource>()
        {
            if (!TryGetValue(typeof(TResource), out var resource))
            {
                throw new AbpException("Can not find a resource with given type: " + typeof(TResource).AssemblyQualifiedName);
            }

            return resource;
        }
    }

    public class LocalizationResource
    {
        public LocalizationResource(Type resourceType, string defaultCultureName)
        {
            ResourceType = resourceType;
            DefaultCultureName = defaultCultureName;
        }

        public Type ResourceType { get; }
        public string DefaultCultureName { get; }
        public List<Type> BaseResourceTypes { get; } = new List<Type>();

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}
