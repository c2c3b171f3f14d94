/*
 * Draws an outline by repeating the graphic's vertices at offsets scaled by effectDistance and
 * tinted with effectColor. It always uses the four axis directions, and Line8 adds four diagonals.
 * All passes share one pooled vertex list, which is then written back into the mesh.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class SUIOutLine : Outline
{
	public enum OUTLINE_STYLE
	{
		Line4 = 4,
		Line8 = 8
	}

	public OUTLINE_STYLE lineStyle = OUTLINE_STYLE.Line4;

	/// <summary>
	/// The first four entries are up, right, down and left. The last four are diagonals scaled by
	/// 0.7071 (about 1/√2), so their offset length matches the axis ones.
	/// </summary>
	private static float[] mLineX = new float[8] { 0f, 1f, 0f, -1f, 0.7071f, 0.7071f, -0.7071f, -0.7071f };

	private static float[] mLineY = new float[8] { 1f, 0f, -1f, 0f, 0.7071f, -0.7071f, -0.7071f, 0.7071f };

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
		{
			return;
		}
		int lineCount = (int)lineStyle;
		List<UIVertex> stream = SListPool<UIVertex>.Get();
		vh.GetUIVertexStream(stream);
		// Reserving the space up front stops the appends from reallocating: for example, 6
		// vertices with Line4 need 6 × 5 = 30 slots.
		int capacity = stream.Count * (lineCount + 1);
		if (stream.Capacity < capacity)
		{
			stream.Capacity = capacity;
		}
		int start = 0;
		int count = stream.Count;
		for (int i = 0; i < 4; i++)
		{
			float offsetX = mLineX[i] * base.effectDistance.x;
			float offsetY = mLineY[i] * base.effectDistance.y;
			ApplyShadowZeroAlloc(stream, effectColor, start, stream.Count, offsetX, offsetY);
			// Moving the range forward makes each pass work on the block that the previous pass
			// appended.
			start = count;
			count = stream.Count;
		}
		if (lineStyle == OUTLINE_STYLE.Line8)
		{
			for (int j = 4; j < 8; j++)
			{
				float offsetX = mLineX[j] * base.effectDistance.x;
				float offsetY = mLineY[j] * base.effectDistance.y;
				ApplyShadowZeroAlloc(stream, effectColor, start, stream.Count, offsetX, offsetY);
				start = count;
				count = stream.Count;
			}
		}
		// The mesh is rebuilt from the enlarged stream, and only then is the list released to the
		// pool, so it must not be touched after Release.
		vh.Clear();
		vh.AddUIVertexTriangleStream(stream);
		SListPool<UIVertex>.Release(stream);
	}
}
