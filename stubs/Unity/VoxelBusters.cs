// Stand-in for the VoxelBusters native plugin: the share sheet only prints what it would share,
// and the address book demo's types are bare.
namespace VoxelBusters.NativePlugins
{
	public class AddressBookContact {}
}

namespace VoxelBusters.NativePlugins.Demo
{
	public class NPDisabledFeatureDemo {}

	public class SharingDemo
	{
		public void ShareURLUsingShareSheet(string message, string url) => Console.WriteLine("Share: " + message + " " + url);
	}
}

namespace VoxelBusters.Utility
{
	public class GUIScrollView {}
}
