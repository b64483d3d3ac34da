/*
 * Declares an empty class with no members or behavior.
 */
namespace gardenor.lims.adminpanel.Localization;

public class adminpanelResource
{
}
