using System;
using System.Linq;
using UnityEngine;

public class SolarZenith {

	public static float ComputeSolarZenith(float Latitude, float Longitude){
		// Purpose:	Determines the solar zenith angle for a given location at the current UTC time
		//
		//	INPUT Variables:
		//	float	Latitude		Latitude of the location
		//	float	Longitude		Longitude of the location
		//
		//	OUTPUT Variable:
	    //	ZenithAngle	The solar zenith, the angle from the sun to the earth
		// Get the day of the year
		DateTime Date = DateTime.UtcNow;
		
		int dayOfYear = Date.DayOfYear;
		int gmt = Date.Hour; 
		// Fractional year in radians, with 0.017214207 = 2π/365. Only the hour is used, so minutes
		// do not shift it.
		float	t =  (0.017214207f) * ((float)dayOfYear-1 + ((float)gmt-12)/24);

		// Time adjustment	
		float	equationOfTime = 7.5e-5f + 0.001868f*Mathf.Cos(t) -  0.032077f*Mathf.Sin(t) -  0.014615f*Mathf.Cos((2.0f*t)) - 0.040849f*Mathf.Sin(2.0f*t);
		// Equation of time converted to minutes, with 229.18 ≈ 1440/2π.
		float	TimeAdj = equationOfTime*229.18f;

		// Solar declination 
		float	Declination = 0.006918f -  0.399912f*Mathf.Cos(t) + 0.070257f*Mathf.Sin(t) - 0.006758f*Mathf.Cos(2.0f*t) + 0.000907f*Mathf.Sin(2.0f*t) 
			- 0.002697f*Mathf.Cos(3.0f*t) + 0.00148f*Mathf.Sin(3.0f*t);
	
		// True solar time to angle
		float	trueSolarTime = gmt*60 + Date.Minute + Date.Second/60f + (TimeAdj - 4*(-Longitude));
		// True solar time in minutes adds 4 minutes per degree of longitude. Dividing by 4 gives
		// degrees, so solar noon (720) becomes hour angle 0.
		float	Angle = trueSolarTime/4 - 180;

		// solar zenith
		float	ZenithAngle = Mathf.Rad2Deg * Mathf.Acos(Mathf.Sin(Mathf.Deg2Rad*Latitude)*Mathf.Sin(Declination) + Mathf.Cos(Mathf.Deg2Rad*Latitude)* Mathf.Cos(Declination)* Mathf.Cos(Mathf.Deg2Rad*Angle));

		// Degrees from straight overhead: 0 with the sun at the zenith, and above 90 below the
		// horizon.
		return ZenithAngle;
	}

	// Purpose: Converts Gregorian/Julian calendar dates to 
	// Julian 2000 dates. This conversion is only accurate 
	//	between the years 1900 and 2099.


	public static float ConvertToJulian2000(DateTime Date){
		
		int i, j, k;
		double	j2000;

		i = Date.Month;
		j = Date.Day;
		k = Date.Year;
		if (i <3) {
			i = i+12;
			k = k-1;
		}
		// Months counted from March put the leap day at the end of the year. Integer divisions
		// truncate. For example, 1 Jan 2000 at 00h sums to 2451545, which returns 0.
		j2000 = (double)Date.Hour/(double)24+(float)j+(float)((153*i - 457)/5) + (float)(365*k) + (float)(k/4) - (float)(k/100) + (float)(k/400) + 1721119;
		
		return (float)(j2000 - 2451545);
	}

}
