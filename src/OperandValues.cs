using GenIA.Localization;

namespace GenIA;

/// <summary>
/// Reads the operand held by one of a block's input panels when the block runs. An empty input or
/// a value that does not fit throws an OperandException whose message is for the user; a block's
/// Run shows it and marks the block as having errors.
/// </summary>
internal static class OperandValues
{
    public static Operand GetRequiredOperand(Panel panel)
    {
        return FlowControlLayout.GetOperand(panel) ?? throw new OperandException(MessageStrings.PanelOperand_Operand_IsMissing);
    }

    public static object GetValue(Panel panel)
    {
        return GetRequiredOperand(panel).GetValue();
    }

    public static double GetNumber(Panel panel)
    {
        return GetRequiredOperand(panel).GetNumber();
    }

    public static float GetSingle(Panel panel)
    {
        return (float)GetNumber(panel);
    }

    /// <summary>
    /// The number rounded to the nearest whole one.
    /// </summary>
    public static int GetInteger(Panel panel)
    {
        var operand = GetRequiredOperand(panel);
        double number = operand.GetNumber();
        if (number > int.MaxValue || number < int.MinValue)
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand);

        return (int)Math.Round(number, MidpointRounding.AwayFromZero);
    }

    public static bool GetBoolean(Panel panel)
    {
        return GetRequiredOperand(panel).GetBoolean();
    }

    public static string GetText(Panel panel)
    {
        return GetRequiredOperand(panel).GetText();
    }

    /// <summary>
    /// The value when it is of type T (a Pen for a pencil, an Image, or the source an audio,
    /// avatar, object or flowchart mirror stands for).
    /// </summary>
    public static T GetValue<T>(Panel panel) where T : class
    {
        var operand = GetRequiredOperand(panel);

        return operand.GetValue() as T ?? (operand as OpnMirror)?.Source as T
            ?? throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand);
    }
}
