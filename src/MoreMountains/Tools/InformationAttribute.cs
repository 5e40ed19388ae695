using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add an instance of this attribute to any field in any of your classes to display help text in the inspector
	/// Three options for "messageType": Info, warning, error
	/// The second "messageAfter" expects a bool (true/false) and lets you define if you want
	/// the message to be placed below the property or not.
	/// </summary>
	public class InformationAttribute : PropertyAttribute
	{
		/// <summary>
		/// Error, Info, None or Warning selects how the help box is styled.
		/// </summary>
		public enum InformationType { Error, Info, None, Warning };
		
		/// <summary>
		/// The arguments are not stored, so nothing here keeps the message, its type or its
		/// placement.
		/// </summary>
		public InformationAttribute(string message, InformationType type, bool messageAfterProperty) {}
	}
}
