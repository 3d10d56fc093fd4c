// Colour names understood by rich text, written as-is into <color=...> by StringLoggingExtensions.
public enum Colors
{
	aqua, black, blue, brown, cyan, darkblue, fuchsia, green, grey, lightblue, lime,
	magenta, maroon, navy, olive, orange, purple, red, silver, teal, white, yellow
}
