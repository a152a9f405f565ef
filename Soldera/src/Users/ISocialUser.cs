/*
 * A social account's name and id, together with its SocialId object.
 */
using System;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	public interface ISocialUser
	{
		String Name{ get; }
		String Id{ get; }
		SocialId SocialIdDto { get; }
	}
}
