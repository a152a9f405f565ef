/*
 * Music interlude modes, and setters for the interlude mode and interval time.
 */
namespace SOLDERA.Sound {
	
	public enum MusicInterludeMode
	{
		NONE,
		DEFAULT,
		RANDOMIZED
	}
	
	
	public interface IMusicInterludeManager {
		
		void SetInterludeMode( MusicInterludeMode i_mode );
		void SetInterludeInterval( float i_time );
		
	}
	
}
