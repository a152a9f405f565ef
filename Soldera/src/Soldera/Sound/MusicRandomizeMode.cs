/*
 * Two music randomize modes, with DEFAULT as the zero value.
 */
namespace SOLDERA.Sound {

	public enum MusicRandomizeMode
	{
		DEFAULT,
		CUSTOM
	}

}
