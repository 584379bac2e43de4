/*
 * Satisfies IAppUnloader with an Unload that does nothing.
 */
using Shared;

namespace com.mivalin.android.core
{
	public class DummyAppUnload : IAppUnloader
	{

		public void Unload()
		{

		}
	}
}
