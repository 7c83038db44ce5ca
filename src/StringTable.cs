/*
 * Fills every public static string field of StringTable from the embedded resources by reflection,
 * matching each field name to a resource key. LoadStringResource must run before any of these
 * texts is shown, or they stay null.
 */
using System.Reflection;
using System.Resources;

namespace Sony.PELVOVAN.Utility.VSM
{
	/// <summary>
	/// Holds the texts the window shows. LoadStringResource fills each field from the string
	/// resource StringTable.resx under the field's name, so the texts can be translated.
	/// </summary>
	public class StringTable
	{
		public static string LABLE_UNINSTALL;
		public static string LABLE_EFFECT;
		public static string LABLE_NO_EFFECT;
		public static string LABLE_USABLE;
		public static string LABLE_NO_USABLE;
		public static string LABLE_PART_USABLE;
		public static string BCF_STATUS50;
		public static string BCF_STATUS80;
		public static string BCF_STATUS100;
		public static string DO_NULL;
		public static string DO_NOT;
		public static string DO_RETURN;
		public static string DO_STANDBY;
		public static string DO_HIBERNATION;
		public static string DO_SHUTDOWN;
		public static string SECOND_STATUS;
		public static string SECOND_STATUS_SINGULAR;
		public static string HOUR_STATUS;
		public static string HOUR_STATUS_SINGULAR;
		public static string TIP_CLEW;
		public static string NO_SOFTWARE;
		public static string TIP_HELP;
		public static string HELP_POWERONPSW_SET;
		public static string HELP_HDDPSW_SET;
		public static string HELP_TPM_SET;

		public static void LoadStringResource()
		{
			// Resources are looked up under StringTable's own type name and in the current UI
			// culture. A new text therefore needs both a field and a resource entry of the same
			// name, and a field with no entry is set to null.
			ResourceManager resource = new ResourceManager(typeof(StringTable));
			foreach (FieldInfo field in typeof(StringTable).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				field.SetValue(null, resource.GetString(field.Name));
			}
		}
	}
}
