using System;
using System.Collections.Generic;

/// <summary>
/// World helpers: the name of a details file's area and the great-circle distance between two
/// points.
/// </summary>
public static class MngMain
{
    /// <summary>
    /// Area codes of the world details files (continent codes) and their names.
    /// </summary>
    static readonly Dictionary<string, string> worldAreas = new Dictionary<string, string>
    {
        { "AF", "Africa" },
        { "AN", "Antarctica" },
        { "AS", "Asia" },
        { "EU", "Europe" },
        { "NA", "North America" },
        { "OC", "Oceania" },
        { "SA", "South America" },
    };

    public static string GetWorldArea(string area)
    {
        return worldAreas[area];
    }

    /// <summary>
    /// Distance in km along the earth's surface (haversine, radius 6371 km), coordinates in degrees.
    /// </summary>
    public static float Distance(float lat1, float lon1, float lat2, float lon2)
    {
        double radiansPerDegree = Math.PI / 180.0;
        double dLat = (lat2 - lat1) * radiansPerDegree;
        double dLon = (lon2 - lon1) * radiansPerDegree;
        double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
            Math.Cos(lat1 * radiansPerDegree) * Math.Cos(lat2 * radiansPerDegree) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return (float)(6371.0 * 2.0 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1.0 - a)));
    }
}
