/*
 * The Entity Framework Core context for the admin panel, with one set per table across geography,
 * reference lists, branches, coverage plans, patients, services and settings. Services receive it
 * through their constructors and hand it to the generic CRUD base. They may also reach these
 * tables through Set<T>(), as the coverage plan service does for items, logs and branch links.
 */
using gardenor.lims.CRUDOperation;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.EntityFrameworkCore;

public class adminpanelDbContext : DbContext
{
    /// <summary>
    /// Provider and connection settings come entirely from the options passed in; this class
    /// configures nothing itself.
    /// </summary>
    public adminpanelDbContext(DbContextOptions<adminpanelDbContext> options) : base(options)
    {
    }

    public DbSet<Country.Country> Countries { get; set; }
    public DbSet<State.State> States { get; set; }
    public DbSet<City.City> Cities { get; set; }
    public DbSet<Region.Region> Regions { get; set; }
    public DbSet<Tag.Tag> Tags { get; set; }
    public DbSet<Specialty.Specialty> Specialties { get; set; }
    public DbSet<Title.Title> Titles { get; set; }
    public DbSet<PatientLocation.PatientLocation> PatientLocations { get; set; }
    public DbSet<Organization.Organization> Organizations { get; set; }
    public DbSet<ProviderCategory.ProviderCategory> ProviderCategories { get; set; }
    public DbSet<RefundReason.RefundReason> RefundReasons { get; set; }
    public DbSet<ReferringFacility.ReferringFacility> ReferringFacilities { get; set; }
    public DbSet<Phlebotomist.Phlebotomist> Phlebotomists { get; set; }
    public DbSet<AdditionalInfoType.AdditionalInfoType> AdditionalInfoTypes { get; set; }
    public DbSet<AdditionalInfo.AdditionalInfo> AdditionalInfos { get; set; }
    public DbSet<Announcement.Announcement> Announcements { get; set; }
    /// <summary>
    /// The branch link tables sit beside Branch; the coverage plan service clears
    /// BranchCoveragePlan rows when a plan is deleted.
    /// </summary>
    public DbSet<Branch.Branch> Branches { get; set; }
    public DbSet<Branch.BranchHISLocation> BranchHISLocations { get; set; }
    public DbSet<Branch.BranchTestingUnit> BranchTestingUnits { get; set; }
    public DbSet<Branch.BranchUser> BranchUsers { get; set; }
    public DbSet<Branch.BranchCoveragePlan> BranchCoveragePlans { get; set; }
    public DbSet<CoveragePlan.CoveragePlan> CoveragePlans { get; set; }
    public DbSet<CoveragePlan.CoveragePlanItem> CoveragePlanItems { get; set; }
    public DbSet<CoveragePlan.CoveragePlanLog> CoveragePlanLogs { get; set; }
    public DbSet<Patient.Patient> Patients { get; set; }
    public DbSet<Service.Service> Services { get; set; }
    public DbSet<Service.ServiceProfileItem> ServiceProfileItems { get; set; }
    public DbSet<Setting> Settings { get; set; }
}
