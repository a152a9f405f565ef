/*
 * Defines event-name string constants, each equal to its own name, for an additive async scene
 * load and for moves between the comm room and the current scene.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;

public class CommRoomEvent : IEventData {
	public const string EVT_COMM_ROOM_ADDITIVE_ASYNC_SCENE_LOADED = "EVT_COMM_ROOM_ADDITIVE_ASYNC_SCENE_LOADED";

	public const string EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE = "EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE";
	public const string EVT_COMM_ROOM_DID_GO_TO_COMM_ROOM = "EVT_COMM_ROOM_DID_GO_TO_COMM_ROOM";
}
