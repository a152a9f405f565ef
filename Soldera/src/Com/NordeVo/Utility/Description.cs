/*
 * Holds a title, subtitle and description, each given either as a plain string or as an asset
 * definition that is resolved lazily, plus up to three extra assets. Each text getter returns its
 * cached string, or resolves it from its asset through _getStringFromAsset and caches the result.
 * Invalidate and the asset setters clear those caches, so the next read resolves again, for
 * instance after a new localizer is set.
 */
using Com.NordeVo.Asset;
using Com.NordeVo.Localization;

namespace Com.NordeVo.Utility
{
	public class Description
	{
		private AssetDefinition _asset;
		private AssetDefinition _secondaryAsset;
		private AssetDefinition _thirdAsset;

		private string _titleString;
		private AssetDefinition _titleAsset;
		private string _subtitleString;
		private AssetDefinition _subtitleAsset;
		private string _descString;
		private AssetDefinition _descAsset;
		
		private ILocalizer _localizer;

		#region Public API

		public Description() {}

		public Description(ILocalizer localizer) 
		{ 
			Localizer = localizer;
		}

		public Description(string title, string subtitle, string desc, AssetDefinition asset = null, AssetDefinition secondaryAsset = null, AssetDefinition thirdAsset = null)
		{
			Title = title;
			Subtitle = subtitle;
			Desc = desc;
			Asset = asset;
			SecondaryAsset = secondaryAsset;
			ThirdAsset = thirdAsset;
		}

		public Description(AssetDefinition title, AssetDefinition subtitle, AssetDefinition desc, AssetDefinition asset = null, AssetDefinition secondaryAsset = null, AssetDefinition thirdAsset = null, ILocalizer localizer = null)
		{
			TitleAsset = title;
			SubtitleAsset = subtitle;
			DescAsset = desc;

			Asset = asset;
			SecondaryAsset = secondaryAsset;
			ThirdAsset = thirdAsset;
			Localizer = localizer;
		}

		/// <summary>
		/// Same as the two-argument overload with no localizer, so asset-backed texts resolve to
		/// their atlas and id fallback.
		/// </summary>
		public static Description FromDto(Com.NordeVo.Calls.Dto.Description dto) 
		{
			return FromDto (dto, null);
		}

		public static Description FromDto(Com.NordeVo.Calls.Dto.Description dto, ILocalizer localizer) 
		{
			return new Description (AssetDefinition.FromDto (dto.title),
			                        AssetDefinition.FromDto (dto.subtitle),
			                        AssetDefinition.FromDto (dto.desc),
			                        AssetDefinition.FromDto (dto.asset),
			                        AssetDefinition.FromDto (dto.secondary_asset),
			                        AssetDefinition.FromDto (dto.third_asset), 
			                        localizer);
		}

		/// <summary>
		/// Only clears strings that have an asset to rebuild from; a text given as a plain string
		/// has nothing to re-resolve, so it is kept.
		/// </summary>
		public void Invalidate()
		{
			if (_titleAsset != null)
				_titleString = null;

			if (_subtitleAsset != null)
				_subtitleString = null;

			if (_descAsset != null)
				_descString = null;
		}

		/// <summary>
		/// Write-only; a new localizer leaves already cached strings unchanged until Invalidate
		/// runs.
		/// </summary>
		public ILocalizer Localizer
		{
			set { _localizer = value; }
		}

		public AssetDefinition Asset
		{
			get { return _asset; }
			set { _asset = value; }
		}

		public AssetDefinition SecondaryAsset
		{
			get { return _secondaryAsset; }
			set { _secondaryAsset = value; }
		}
		
		public AssetDefinition ThirdAsset
		{
			get { return _thirdAsset; }
			set { _thirdAsset = value; }
		}

		public AssetDefinition TitleAsset
		{
			// A null asset leaves any cached or plain string in place, so clearing the asset does
			// not clear the text.
			set 
			{
				if (value != null)
				{
					_titleString = null;
				}

				_titleAsset = value;
			}
		}

		public string Title
		{
			get 
			{
				// A string set directly wins over the asset until a non-null asset or Invalidate
				// clears it.
				if (_titleString != null)
					return _titleString;

				if (_titleAsset == null)
					return null;

				_titleString = _getStringFromAsset(_titleAsset);
				return _titleString;
			}

			set { _titleString = value; }
		}

		public AssetDefinition SubtitleAsset
		{
			set 
			{
				if (value != null)
				{
					_subtitleString = null;
				}

				_subtitleAsset = value;
			}
		}
		
		public string Subtitle
		{
			get 
			{
				if (_subtitleString != null)
					return _subtitleString;
				
				if (_subtitleAsset == null)
					return null;
				
				_subtitleString = _getStringFromAsset(_subtitleAsset);
				return _subtitleString;
			}
			
			set { _subtitleString = value; }
		}

		public AssetDefinition DescAsset
		{
			set 
			{
				if (value != null)
				{
					_descString = null;
				}

				_descAsset = value;
			}
		}

		public string Desc
		{
			get 
			{
				if (_descString != null)
					return _descString;

				if (_descAsset == null)
					return null;

				_descString = _getStringFromAsset(_descAsset);
				return _descString;
			}

			set { _descString = value; }
		}

		#endregion

		#region Private API

		/// <summary>
		/// Uses the localizer's text for the asset id when it is non-empty. Otherwise it joins
		/// Atlas and Id with "::", so atlas "ui" with id "ok" gives "ui::ok". If only one of the
		/// two is present the result is just that part, and if neither is present it is an empty
		/// string.
		/// </summary>
		private string _getStringFromAsset(AssetDefinition asset)
		{
			string str = string.Empty;

			if (_localizer != null)
			{
				str = _localizer.GetLocalizedText(asset.Id);
			}

			if (!str.Equals(string.Empty))
			{
				return str;
			}

			if (asset.Atlas != null)
			{
				str += asset.Atlas;

				if(asset.Id != null)
				{
					str += "::";
				}
			}

			if (asset.Id != null)
			{
				str += asset.Id;
			}
			
			return str;
		}

		#endregion
	}
}
