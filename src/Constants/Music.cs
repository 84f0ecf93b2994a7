/*
 * Holds string names for the music and sound-effect on/off toggles.
 */
namespace Constants
{
	public class Music
	{
		public const string MUSIC_ON = "MUSIC_ON";

		public const string FX_ON = "FX_ON";
	}
}
