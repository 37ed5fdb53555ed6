/// <summary>
/// Contract for a UI frame with hide, show-with-argument and on-hide callbacks.
/// </summary>
public interface INGUIFrame
{
	void G_Hide();
	void OnShow(object arg);
	void OnHide();
}
