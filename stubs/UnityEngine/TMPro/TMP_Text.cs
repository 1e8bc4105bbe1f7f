// Stand-in for TextMesh Pro's TMP_Text (TMPro): fixed metrics: 10 units a character, 20 a line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : Graphic
	{
		private const float Advance = 10, LineHeight = 20;
		[SerializeField] private string _text = "";
		private TMP_TextInfo _textInfo = new();
		private Vector3[] _meshVertices;

		public string text
		{
			get => _text;
			set
			{
				if (_text == value)
					return;
				_text = value;
				havePropertiesChanged = true;
			}
		}

		public bool havePropertiesChanged { get; set; } = true;
		// Laid out without wrapping: the longest line, split only at "\n". The height wraps at the rect's width.
		public float preferredWidth => (_text ?? "").Split('\n').Max(line => line.Length) * Advance;
		public float preferredHeight => Size().y;
		public float renderedWidth => Size().x;
		public float renderedHeight => Size().y;

		public TMP_TextInfo textInfo
		{
			get
			{
				if (havePropertiesChanged)
					ForceMeshUpdate();
				return _textInfo;
			}
		}

		public void ForceMeshUpdate()
		{
			// Every char, rich-text tags included, gets a character slot and a place on the line.
			// TMP instead parses tags into formatting and lays out only the visible text.
			var t = _text ?? "";
			var lines = Lines(t);
			var rect = rectTransform.rect;
			var vertices = new Vector3[t.Length * 4];
			var info = new TMP_TextInfo { characterCount = t.Length, characterInfo = new TMP_CharacterInfo[t.Length] };
			info.meshInfo[0].vertices = vertices;
			for (var i = 0; i < t.Length; i++)
				info.characterInfo[i] = new TMP_CharacterInfo { character = t[i], vertexIndex = 4 * i };
			for (var line = 0; line < lines.Count; line++)
			{
				float top = rect.yMax - line * LineHeight, bottom = top - LineHeight;
				for (var k = 0; k < lines[line].length; k++)
				{
					var i = lines[line].start + k;
					float left = rect.xMin + k * Advance, right = left + Advance;
					info.characterInfo[i].baseLine = bottom + LineHeight / 5;
					if (char.IsWhiteSpace(t[i]))
						continue;
					info.characterInfo[i].isVisible = true;
					vertices[4 * i] = new Vector3(left, bottom);
					vertices[4 * i + 1] = new Vector3(left, top);
					vertices[4 * i + 2] = new Vector3(right, top);
					vertices[4 * i + 3] = new Vector3(right, bottom);
				}
			}
			_textInfo = info;
			havePropertiesChanged = false;
		}

		public void UpdateVertexData() => UpdateVertexData(TMP_VertexDataUpdateFlags.All);

		// The edited vertices become the mesh that a renderer would draw.
		public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
		{
			if ((flags & TMP_VertexDataUpdateFlags.Vertices) != 0)
				_meshVertices = (Vector3[])_textInfo.meshInfo[0].vertices?.Clone();
		}

		private Vector2 Size()
		{
			if (string.IsNullOrEmpty(_text))
				return Vector2.zero;
			var lines = Lines(_text);
			var longest = 0;
			foreach (var line in lines)
				longest = Mathf.Max(longest, line.length);
			return new Vector2(longest * Advance, lines.Count * LineHeight);
		}

		private List<(int start, int length)> Lines(string t)
		{
			var width = rectTransform.sizeDelta.x;
			var max = width > 0 ? Mathf.Max(1, (int)(width / Advance)) : int.MaxValue;
			var lines = new List<(int, int)>();
			var start = 0;
			foreach (var paragraph in t.Split('\n'))
			{
				int s = start, end = start + paragraph.Length;
				while (end - s > max)
				{
					var cut = t.LastIndexOf(' ', s + max, max + 1);
					if (cut <= s)
						cut = s + max;
					lines.Add((s, cut - s));
					s = cut;
					while (s < end && t[s] == ' ')
						s++;
				}
				lines.Add((s, end - s));
				start = end + 1;
			}
			return lines;
		}
	}
}
