using System;
using UnityEngine;

/// <summary>
/// Defines a number of Extensions to build color around a given string
/// You can use direct strings entries or use our default color choices from Logging.Colors
/// </summary>
public static class StringLoggingExtensions {

	/// <summary>
	/// String Extension that will allow you to change the color of your log message
  	/// using dot notation and the Colors enum.
	/// i.e. MyMessage.Colored(Colors.green)
	/// </summary>
	/// <param name="message">Log Message</param>
	/// <param name="color">Colors enum color choice</param>
	public static string Colored(this string message, Colors color) {
		// The enum member name becomes the tag value, so renaming a Colors member changes the
		// emitted color.
		return string.Format("<color={0}>{1}</color>",color.ToString(),message);
	}

	/// <summary>
	/// String Extension that will allow you to change the color of your log message
  	/// using dot notation and a hexadecimal or color name string.
	/// i.e. MyMessage.Colored("cyan") or MyMessage.Colored("#00FFFFFF")
	/// </summary>
	/// <param name="message">Log Message</param>
	/// <param name="colorCode">Hex value or string value for the color</param>
	public static string Colored(this string message, String colorCode) {
		// colorCode is inserted as given, so it must already be a color name or a
		// "#RRGGBB"/"#RRGGBBAA" code.
		return string.Format("<color={0}>{1}</color>",colorCode,message);
	}

	/// <summary>
	/// String Extension that will allow you to change the size of your log message
  	/// using dot notation and an integer value
	/// i.e. MyMessage.Sized(18)
	/// </summary>
	/// <param name="message">Log Message</param>
	/// <param name="size">Integer value for the message size</param>
	public static string Sized(this string message, int size) {
		// Example: "hi".Sized(18) gives "<size=18>hi</size>".
		return string.Format("<size={0}>{1}</size>",size,message);
	}

	/// <summary>
	/// String Extension that will allow you to make your text BOLD in your log message
  	/// using dot notation.
	/// i.e. MyMessage.Bold()
	/// </summary>
	/// <param name="message">Log Message</param>
	public static string Bold(this string message) {
		// Tags nest, so calls chain: "hi".Bold().Italics() gives "<i><b>hi</b></i>".
		return string.Format("<b>{0}</b>",message);
	}

	/// <summary>
	/// String Extension that will allow you to apply italics your text in your log message
  	/// using dot notation.
	/// i.e. MyMessage.Italics()
	/// </summary>
	/// <param name="message">Log Message</param>
	public static string Italics(this string message) {
		// A null message formats as empty, giving "<i></i>".
		return string.Format("<i>{0}</i>",message);
	}
}
