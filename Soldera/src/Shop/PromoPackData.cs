/*
 * Converts promo settings between the server DTO and a read-only client object. FromDto and ToDto
 * map the same four fields in both directions, so a round trip keeps their values. The fields are
 * set only by the object initializer inside FromDto, so no caller can change an instance
 * afterwards.
 */
using Com.NordeVo.Calls.Dto;

namespace Shop {
	/// <summary>
	/// Promo settings of a catalogue entry; a product with no promo data has none.
	/// </summary>
	public class PromoPackData : IPromoPackData
	{
		private int _lengthHours;
		private int _reminderNotifTimeIntervalHours;
		private int _autoShowFrequency;
		private int _priority;

		public static PromoPackData FromDto(PromoData dto)
		{
			// A missing promo block stays null rather than becoming zeroed settings; ToDto keeps
			// null the same way.
			if (dto == null) return null;
			return new PromoPackData {
				_lengthHours = dto.length_hours,
				_reminderNotifTimeIntervalHours = dto.notification_reminder_time_hours,
				_autoShowFrequency = dto.auto_display_frequency,
				_priority = dto.priority
			};
		}

		public static PromoData ToDto(PromoPackData data)
		{
			if (data == null) return null;
			return new PromoData {
				length_hours = data.LengthHours,
				notification_reminder_time_hours = data.ReminderNotifTimeIntervalHours,
				auto_display_frequency = data.AutoShowFrequency,
				priority = data.Priority
			};
		}

		public int LengthHours {
			get { return _lengthHours; }
		}

		public int ReminderNotifTimeIntervalHours {
			get { return _reminderNotifTimeIntervalHours; }
		}

		public int AutoShowFrequency {
			get { return _autoShowFrequency; }
		}

		public int Priority {
			get { return _priority; }
		}
	}
}
