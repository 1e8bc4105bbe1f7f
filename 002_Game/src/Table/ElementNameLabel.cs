/*
 * Shows an element's name in a label below the element, adding wound text unless its info block is
 * Info-only. The label is counter-rotated by the element's rotation and placed clear of its
 * rotated footprint. Its color comes from the owner's position among non-spectator players, and it
 * refreshes on model change and on enable.
 */
using Framework.Common;
using Framework.Extensions;
using Framework.Mvvm;
using Game.Chat;
using Game.Common.BinaryData;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Table
{
	public class ElementNameLabel : ViewModel<ElementBinaryData>
	{
		[SerializeField] private TMP_Text _text;
		[SerializeField] private SpriteRenderer _bg;
		[SerializeField] private Color[] _colors;

		private float _textHeight = 0;

		protected override void OnModelChange()
		{
			if (enabled)
			{
				var text = Model.name;
				var infoBlock = InfoStats.GetInfoBlock(M);
				if (infoBlock.Show != InfoStats.ShowType.Info)
				{
					text += "\n" + infoBlock.GetTextByWounds(M.wounds);
				}
				// Layout and color are redone only when the text changes. Width is capped at 200,
				// and the background adds 20 to the width and 16 to the height.
				if (_text.text != text)
				{
					_text.text = text;
					_text.rectTransform.sizeDelta = new Vector2(200, 30);
					var width = Mathf.Min(200, _text.preferredWidth);
					_textHeight = _text.preferredHeight;
					_text.rectTransform.sizeDelta = new Vector2(width, _textHeight);
					_bg.size = new Vector2(width + 20, _textHeight + 16);

					if (Model.userId != 0)
					{
						// The color index counts non-spectator players listed before the owner; if
						// the owner is absent, it counts them all.
						var index = 0;
						foreach (var player in Locator.Get<ChatService>().Model.Players)
						{
							if (player.id == Model.userId)
							{
								break;
							}
							if (!player.isSpectator)
							{
								index++;
							}
						}
						_text.color = _colors[index % _colors.Length];
					}
					else
					{
						_text.color = Color.gray;
					}
				}

				transform.SetRotation2D(-M.rotation);

				float ang = M.rotation * Mathf.Deg2Rad, cos, sin;
				cos = Mathf.Abs(Mathf.Cos(ang));
				sin = Mathf.Abs(Mathf.Sin(ang));
				// The offset below centre is half the rotated footprint height, plus half the text
				// height, plus 20. At 90 degrees with width 100 and text height 30, y is -85
				// before scaling.
				var y = -((Model.width * sin + Model.length * cos) * .5f) - (_textHeight / 2) - 20;
				y *= Locator.Get<TableComponents>().Ground.transform.parent.GetScale();
				transform.position = new Vector2(transform.parent.position.x, transform.parent.position.y + y);

			}
		}

		private void OnEnable()
		{
			if (Model != null)
			{
				OnModelChange();
			}
		}
	}
}
