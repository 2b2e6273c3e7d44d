using System;

/// <summary>
/// Great-circle distances between two points given as latitude/longitude in degrees.
/// distance gives meters; GetDistance_Google and GetDistance_MSDN give kilometers.
/// </summary>
public class CoordinateUtility {

	private static double rad(double d) {
		return d * Math.PI / 180.0;
	}

	/// <summary>
	/// Spherical law of cosines on a mean earth radius of 6371 km, in meters.
	/// </summary>
	public double distance(double lat1, double lng1, double lat2, double lng2) {
		double c = Math.Sin(rad(lat1)) * Math.Sin(rad(lat2)) + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Cos(rad(lng2) - rad(lng1));
		// Rounding can push c just past 1 for two equal points, where Acos would give NaN.
		if (c > 1) c = 1;
		if (c < -1) c = -1;
		return Math.Acos(c) * 6371000.0;
	}

	/// <summary>
	/// Haversine on the WGS84 equatorial radius of 6378.137 km, rounded to 0.1 m, in kilometers.
	/// </summary>
	public double GetDistance_Google(double lat1, double lng1, double lat2, double lng2) {
		double radLat1 = rad(lat1);
		double radLat2 = rad(lat2);
		double a = radLat1 - radLat2;
		double b = rad(lng1) - rad(lng2);
		double s = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
		s = s * 6378.137;
		s = Math.Round(s * 10000) / 10000;
		return s;
	}

	/// <summary>
	/// Haversine in the atan2 form on a radius of 6376.5 km, in kilometers.
	/// </summary>
	public double GetDistance_MSDN(double lat1, double lng1, double lat2, double lng2) {
		double radLat1 = rad(lat1);
		double radLat2 = rad(lat2);
		double dlng = rad(lng2) - rad(lng1);
		double h = Math.Pow(Math.Sin((radLat2 - radLat1) / 2.0), 2.0) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(dlng / 2.0), 2.0);
		return 6376.5 * (2.0 * Math.Atan2(Math.Sqrt(h), Math.Sqrt(1.0 - h)));
	}
}
