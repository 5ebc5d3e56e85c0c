// Small working replacement for UnityEngine.UI.Extensions.ScrollSnap: it keeps the page it was moved to.
namespace UnityEngine.UI.Extensions
{
	public class ScrollSnap : Component
	{
		public int page;
		public void ChangePage(int page) { this.page = page; }
	}
}
