/*
 * Holds a social user's name and id, and builds a SocialId DTO of the constructor's social type
 * from the id on first read. Once built, the DTO follows later id changes. Setting the id to null
 * drops the DTO, so the next read returns null until an id is set again.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	public class SocialUser : ISocialUser
	{
		private string _name;
		private string _id;
		private SocialId _socialIdDto;
		private SocialIdType _socialType;

		public SocialUser(SocialIdType socialIdType)
		{
			_socialType = socialIdType;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Id
		{
			get { return _id; }
			set
			{
				string origin = _id;
				_id = value;
				if (null == _id)
				{
					_socialIdDto = null;
				}
				if (origin != _id && null != _socialIdDto)
				{
					_socialIdDto.value = _id;
				}
			}
		}

		public SocialId SocialIdDto
		{
			get
			{
				if (_socialIdDto != null)
				{
					return _socialIdDto;
				}
				if (null == _id)
				{
					return null;
				}
				_socialIdDto = new SocialId();
				_socialIdDto.type = _socialType;
				_socialIdDto.value = _id;
				return _socialIdDto;
			}
		}
	}
}
