using System.Linq;

namespace gardenor.lims.Utility.Utility;

/// <summary>
/// Copies every readable property of the source to the writable property of the same name and a
/// compatible type on the destination.
/// </summary>
public static class ObjectMapper
{
    public static TDestination Map<TDestination>(object source, TDestination destination)
    {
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

    public static TDestination Map<TDestination>(object source) where TDestination : new() => Map(source, new TDestination());
}
