/*
 * Declares a delegate type that turns an integer value into display text.
 */
namespace quarania.hfc.common
{
	public delegate string Formatter(int value);
}
