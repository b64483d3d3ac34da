/*
 * Copies each public property onto a same-named writable one of assignable type and returns the
 * destination.
 */
using System.Linq;

namespace gardenor.lims.Utility.Utility;

public static class ObjectMapper
{
    public static TDestination Map<TDestination>(object source, TDestination destination)
    {
        // Targets come from the declared TDestination, sources from the runtime type;
        // CreateTitleDto to Title copies Name and Code and leaves Id.
        var targets = typeof(TDestination).GetProperties().Where(p => p.CanWrite).ToDictionary(p => p.Name);
        foreach (var property in source.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
        {
            if (targets.TryGetValue(property.Name, out var target) && target.PropertyType.IsAssignableFrom(property.PropertyType))
            {
                target.SetValue(destination, property.GetValue(source));
            }
        }

        return destination;
    }
}
