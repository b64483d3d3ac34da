// Part of the Glab server stand-in: the in-memory records it serves.
using System;
using System.Collections.Concurrent;

namespace GlabStandIn;

public record GlabRecord(string Code, string Name);

public record GlabPatient(string Code, string Name, DateTime? BirthDate, string MobileNumber);

public class GlabStore
{
    public ConcurrentDictionary<string, GlabRecord> Branches { get; } = new();
    public ConcurrentDictionary<string, GlabPatient> Patients { get; } = new();
    public ConcurrentDictionary<string, GlabRecord> Services { get; } = new();
}
