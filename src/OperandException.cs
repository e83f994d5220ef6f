namespace GenIA;

/// <summary>
/// A value that cannot be worked out: an empty input, a text where a number is needed, a division
/// by zero. The message is already in the user's language (a MessageStrings text), so a block's Run,
/// which reports any exception by its message, shows it as it is.
/// </summary>
public class OperandException : Exception
{
    /// <summary>
    /// The operand whose value failed, or null when the input was empty.
    /// </summary>
    public Operand Operand { get; }

    public OperandException(string message, Operand operand = null)
        : base(message)
    {
        Operand = operand;
    }
}
