/*
 * Recolours a UI graphic's mesh with a vertical gradient. Vertices are copied out and their lowest
 * and highest y are found. Each vertex then gets a colour blended from bottomColor to topColor by
 * its relative height and is written back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/FontGradient")]
public class FontGradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;
    public bool useGraphicAlpha = true;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        var count = vh.currentVertCount;
        if (count == 0)
        {
            return;
        }

        List<UIVertex> list = new List<UIVertex>();
        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = new UIVertex();
            vh.PopulateUIVertex(ref uiVertex, i);
            list.Add(uiVertex);
        }

        var textTopY = list[0].position.y;
        var bottomY = list[0].position.y;

        // Both extremes start at vertex 0, so a y above the top can never also be below the
        // bottom, which makes the else-if enough.
        for (int i = 1; i < count; i++)
        {
            var y = list[i].position.y;
            if (y > textTopY)
            {
                textTopY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        var offsetHeight = textTopY - bottomY;  //最高点相对于最低点的偏移

        for (int i = 0; i < count; i++)
        {
            var uiVertex = list[i];

            // Example: bottomY 0, top 20 and a vertex at y 5 give t 0.25, a quarter of the way
            // from bottomColor to topColor.
            var color = Color32.Lerp(bottomColor, topColor,
                (uiVertex.position.y - bottomY) / offsetHeight);  //计算偏移后的颜色差值

            // Replaces the vertex colour; alpha is combined with the vertex alpha when useGraphicAlpha is set.
            if (useGraphicAlpha)
            {
                // Bytes are widened to int before multiplying, so the product cannot overflow;
                // gradient alpha 255 and vertex alpha 128 give 255*128/255 = 128.
                color.a = (byte)(color.a * uiVertex.color.a / 255);
            }
            uiVertex.color = color;

            vh.SetUIVertex(uiVertex, i);
        }
    }
}
