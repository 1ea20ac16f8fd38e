/// <summary>
/// 2D GUI contract that renders itself and reports an integer layer.
/// </summary>
public interface KGFIGui2D
{
    void RenderGUI();
	int GetLayer();
}
