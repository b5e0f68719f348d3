/*
 * Plain data holder with two settable double properties, Long and Lat.
 */
namespace FyberPlugin
{
	public class Location
	{
		public double Long { get; set;}

		public double Lat { get; set;}
	}
}
