/*
 * Two GUI contracts: one for a named, iconed panel that renders itself, and one that draws an
 * inspector for a given object.
 */
using UnityEngine;

public interface KGFICustomGUI
{
    string GetName();

    string GetHeaderName();

    Texture2D GetIcon();

    void Render();
}

public interface KGFICustomInspectorGUI
{
	void DrawInspectorGUI(object theObject, bool theIsPrefab);
}
