/*
 * Builds a one-unit textured quad from an atlas sprite, tints all four vertices and assigns it to
 * the object's MeshFilter. RegenMesh converts pixel sprite rects to texture coordinates, shifts
 * the quad by GetPivotOffset and creates a new Mesh on every call.
 */
using UnityEngine;

public class NguiQuad : MonoBehaviour {

  [ExecuteInEditMode]
  public void RegenMesh(UIAtlas atlas, string spriteName, UIWidget.Pivot pivot, Color tint) {
    if (atlas == null || string.IsNullOrEmpty(spriteName))
      return;

    // Adds a MeshFilter only when the object has no renderer.
    if (renderer == null)
      gameObject.AddComponent<MeshFilter>();

    Mesh mesh;
    Vector3[] v = new Vector3[4];
    Vector2[] uv = new Vector2[4];
    Color[] c = new Color[4];
    int[] i = new int[6];

    UIAtlas.Sprite sprite = atlas.GetSprite(spriteName);
    Texture tex = atlas.spriteMaterial.mainTexture;
    Rect outer = sprite.outer;

    Rect uvRect = outer;

    // Pixel rects are divided by the texture size; for example, x 64 in a 256-wide texture becomes
    // 0.25.
    if (atlas.coordinates == UIAtlas.Coordinates.Pixels)
      uvRect = NGUIMath.ConvertToTexCoords(uvRect, tex.width, tex.height);

    Vector2 pivotOffset = GetPivotOffset(pivot, sprite);

    // Before the offset, the vertices run top-right, bottom-right, bottom-left, top-left over a
    // square spanning x 0..1 and y -1..0. The uv corners below follow the same order.
    v[0] = new Vector3(1.0f + pivotOffset.x, 0.0f + pivotOffset.y);
    v[1] = new Vector3(1.0f + pivotOffset.x, -1.0f + pivotOffset.y);
    v[2] = new Vector3(0.0f + pivotOffset.x, -1.0f + pivotOffset.y);
    v[3] = new Vector3(0.0f + pivotOffset.x, 0.0f + pivotOffset.y);

    uv[0] = new Vector2(uvRect.xMax, uvRect.yMax);
    uv[1] = new Vector2(uvRect.xMax, uvRect.yMin);
    uv[2] = new Vector2(uvRect.xMin, uvRect.yMin);
    uv[3] = new Vector2(uvRect.xMin, uvRect.yMax);

    for (int j = 0; j < 4; ++j)
      c[j] = tint;

    // Two triangles, 0-1-2 and 2-3-0, share the diagonal from vertex 0 to vertex 2.
    i[0] = 0;
    i[1] = 1;
    i[2] = 2;
    i[3] = 2;
    i[4] = 3;
    i[5] = 0;

    mesh = new Mesh();
    mesh.name = "Generated Map Mesh";

    mesh.vertices = v;
    mesh.uv = uv;
    mesh.triangles = i;
    mesh.colors = c;

    mesh.Optimize();
    mesh.RecalculateBounds();
    mesh.RecalculateNormals();

    GetComponent<MeshFilter>().mesh = mesh;
  }

  /// <summary>
  /// Returns the shift that puts the chosen pivot at the origin. Centred pivots use half the width,
  /// corrected by half the padding difference. Right pivots use the full width plus the right
  /// padding, and left pivots use the left padding. The y axis works the same way with bottom and
  /// top padding. For example, Center with zero padding gives (-0.5, 0.5), so the quad spans
  /// -0.5..0.5 on both axes.
  /// </summary>
  private static Vector2 GetPivotOffset(UIWidget.Pivot pv, UIAtlas.Sprite sprite) {
    Vector2 data = Vector2.zero;

    if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) {
      data.x = (-1.0f - sprite.paddingRight + sprite.paddingLeft) * 0.5f;
    } else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) {
      // For example, TopRight with zero padding gives x -1, which moves the quad to x -1..0 so its
      // right edge sits at the origin.
      data.x = -1.0f - sprite.paddingRight;
    } else {
      data.x = sprite.paddingLeft;
    }

    if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) {
      data.y = (1.0f + sprite.paddingBottom - sprite.paddingTop) * 0.5f;
    } else if (pv == UIWidget.Pivot.BottomLeft || pv == UIWidget.Pivot.Bottom || pv == UIWidget.Pivot.BottomRight) {
      data.y = 1.0f + sprite.paddingBottom;
    } else {
      data.y = -sprite.paddingTop;
    }

    return data;
  }

}
