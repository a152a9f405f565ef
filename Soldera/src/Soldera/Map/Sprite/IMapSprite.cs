/*
 * Contract for a map sprite. It has a unique id, a name, a settable layer and position, offsets
 * for its vertex and index data, and a dirty flag. It supplies arrays of vertices, UVs, colors,
 * parameters and indices. update and reset both take the parent TRS matrix. Moves, rotation and
 * scaling are animated over a time with an interpolation mode. It also pauses and resumes
 * animation and handles touch, press and release.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SOLDERA.Map;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map.Sprite {
	public interface IMapSprite : IDisposable, Com.NordeVo.Core.Event.IEventData, Com.NordeVo.Core.Event.IEventDispatcher
	{
		int uID{get;}
		string name{get;}
		SpriteLayerTag layer{get;set;}


		/// <summary>
		/// vertexOffset has a setter but indexOffset does not, so outside code can reassign only
		/// the vertex offset.
		/// </summary>
		int vertexOffset{get;set;}
		int indexOffset{ get;}

		bool isDirty{ get;}
		bool isAnimated{get;}

		Vector3 position {get;set;}
		
		MapLayerSpriteBase manager{get;}
		bool registeredInManager { get; set; }
		
		void reset(Matrix4x4 parentTRS);
		void nguiUpdate();
		
		bool isOver(Vector3 position);
		
		/// <summary>
		/// Animated moves default to EaseInOut. The second overload takes a tile coordinate instead
		/// of a world position.
		/// </summary>
		void moveTo( Vector3 targetPosition, float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut );
		void moveTo( SOLDERA.Map.Utils.TileCoordQr qr,   float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut );
		void rotateTo( float rotation, float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut );
		/// <summary>
		/// scaleTo is the only animation that takes a delay as well as a time.
		/// </summary>
		void scaleTo( Vector2 scale, float time, float delay, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut );

		void update(Matrix4x4 parentTRS);
		void postProcessAnimation();

		Vector3[] getVertices();
		Vector2[] getUVs();
		Color[] getColors();
		Vector2[] getParameters();
		int[] getIndices();
		
		void PauseAnimation();
		void ResumeAnimation();
		
		void OnTouch();
		void OnPress();
		void OnRelease();
		
		void destroy();
		void drawGizmos();
	}


	#region Dependencies


	/// <summary>
	/// Delegate for functions that link a MapSprite to a UIWidget. Named parameters are passed in a
	/// string-to-object dictionary.
	/// </summary>
	public delegate void MapSpriteNGUI_Function(MapSprite solderaSpriteCaller, UIWidget nguiCaller, System.Collections.Generic.Dictionary<string, System.Object> parameters);

	#endregion
}
