/*
 * Shows an existing time offset and lets the user enter a replacement. The constructor splits the
 * given TimeSpan into absolute hour, minute, second and millisecond parts plus a sign, and fills
 * both the read-only old group and the editable new group with them, so the new values start equal
 * to the old. NewOffset rebuilds a signed TimeSpan from the new group only, reading the controls
 * at each call.
 */
using System;
using System.Windows.Forms;

namespace MultiLang
{
	/// <summary>
	/// オフセットの変更ダイアログボックスのクラス
	/// </summary>
	public partial class TimeOffsetForm : Form
	{
		#region メソッド:TimeOffsetForm(旧オフセット)
		
		/// <summary>
		/// 指定された旧オフセットを用いて、オフセットの変更ダイアログボックスのクラスの初期化を行う
		/// </summary>
		/// <param name="oldOffset">旧オフセット</param>
		public
		TimeOffsetForm(
			TimeSpan oldOffset)
			:
			base()
		{
			// デザイナ記述メソッド
			this.
			InitializeComponent();
			
			// 旧オフセットの時単位
			int oldHours =
				Math.
				Abs(
				oldOffset.
				Hours);
			
			// 旧オフセットの分単位
			int oldMinutes =
				Math.
				Abs(
				oldOffset.
				Minutes);
			
			// 旧オフセットの秒単位
			int oldSeconds =
				Math.
				Abs(
				oldOffset.
				Seconds);

			// 旧オフセットのミリ秒単位
			int oldMilliseconds =
				Math.
				Abs(
				oldOffset.
				Milliseconds);
			
			// 旧オフセットの負偏移の真偽
			bool isOldMinus =
				oldOffset
				<
				TimeSpan.
				Zero;
			
			// [旧オフセット] - [時間]
			this.
			oldHoursNumericUpDown.
			Value =
				oldHours;
			
			// [旧オフセット] - [分]
			this.
			oldMinutesNumericUpDown.
			Value =
				oldMinutes;
			
			// [旧オフセット] - [秒]
			this.
			oldSecondsNumericUpDown.
			Value =
				oldSeconds;
			
			// [旧オフセット] - [ミリ秒]
			this.
			oldMillisecondsNumericUpDown.
			Value =
				oldMilliseconds;
			
			// [旧オフセット] - [早める]
			this.
			oldMinusRadioButton.
			Checked =
				isOldMinus;
			
			// [旧オフセット] - [遅らせる]
			this.
			oldPlusRadioButton.
			Checked =
				!isOldMinus;
			
			// [新オフセット] - [時間]
			this.
			newHoursNumericUpDown.
			Value =
				oldHours;
			
			// [新オフセット] - [分]
			this.
			newMinutesNumericUpDown.
			Value =
				oldMinutes;
			
			// [新オフセット] - [秒]
			this.
			newSecondsNumericUpDown.
			Value =
				oldSeconds;
			
			// [新オフセット] - [ミリ秒]
			this.
			newMillisecondsNumericUpDown.
			Value =
				oldMilliseconds;
			
			// [新オフセット] - [早める]
			this.
			newMinusRadioButton.
			Checked =
				isOldMinus;
			
			// [新オフセット] - [遅らせる]
			this.
			newPlusRadioButton.
			Checked =
				!isOldMinus;
		}
		#endregion

		#region プロパティ:NewOffset{ get; }
		
		/// <summary>
		/// このオフセットの変更ダイアログボックスを用いて新オフセットを取得する
		/// </summary>
		public
		TimeSpan
		NewOffset
		{
			get
			{
				// The hours field is capped at 23 by its control, so the largest magnitude is
				// 23:59:59.999.
				double totalHours =
					(double)
					this.
					newHoursNumericUpDown.
					Value;
				
				double totalMinutes =
					totalHours
					*
					60
					+
					(double)
					this.
					newMinutesNumericUpDown.
					Value;
				
				double totalSeconds =
					totalMinutes
					*
					60
					+
					(double)
					this.
					newSecondsNumericUpDown.
					Value;
				
				// Worked example: 1 h 2 min 3 s 4 ms gives 62 min, then 3723 s, then 3723004 ms;
				// each step stays a whole number well within double precision.
				double totalMilliseconds =
					totalSeconds
					*
					1000
					+
					(double)
					this.
					newMillisecondsNumericUpDown.
					Value;

				// The minus button (早める) makes the offset negative; if neither button is checked,
				// the result is positive.
				int sign =
					this.
					newMinusRadioButton.
					Checked ?
					(-1) :
					(+1);

				// The sign multiplies the whole magnitude, so the example above with minus checked
				// yields -01:02:03.004.
				return
					TimeSpan.
					FromMilliseconds(
					totalMilliseconds
					*
					sign);
			}
		}
		#endregion
	}
}
