/*
 * Declares the state of an address book demo: contacts, their pictures, a scroll view and layout
 * sizes.
 */
using UnityEngine;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

		private		float							m_eachColumnWidth;
	
		private		AddressBookContact[]			m_contactsInfo;

		private		Texture[]						m_contactPictures;
	
		private		GUIScrollView					m_contactsScrollView;

		private		float							m_eachRowHeight				= 150f;

		/// <summary>
		/// Caps how many contacts are drawn.
		/// </summary>
		private		int								m_maxContactsToRender		= 50;

		#endregion
	}	
}
