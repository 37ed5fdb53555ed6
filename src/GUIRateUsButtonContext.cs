/*
 * On show, creates the rate-us frame when any lock item reports completion or when the array is
 * empty.
 */
using System.Linq;

public class GUIRateUsButtonContext : NGUIFrameContext {
	public ILockable[] lockItems;
	public NGUIFrameInfo rateUsFrameInfo;

	public override void OnShow(object arg) {
		bool frameShow = lockItems.Any(t => t.IsCompleted()) || lockItems.Length == 0;

		if(frameShow) {
			NGUIFrame.CreateFrame(rateUsFrameInfo);
		}
	}
}
