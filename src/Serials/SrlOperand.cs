using System.Text.Json;

namespace GenIA.Serials;

/// <summary>
/// An operand as written in project files: where it is and what it holds. Each operand type reads
/// its own kind back in its FromJson and builds itself with its JSON constructor.
/// </summary>
public class SrlOperand
{
    public string Name { get; set; }
    public float ScaleFactor { get; set; } = 1f;
    public GPoint UnscaledLocation { get; set; }
    public GContainer SrlParent { get; set; }
    public ProgControl.EditModes EditMode { get; set; } = ProgControl.EditModes.Full;

    public SrlOperand()
    {
    }

    /// <summary>
    /// An operand not yet bound to its parent keeps the parent it was read with.
    /// </summary>
    public SrlOperand(Operand operand)
    {
        Name = operand.Name;
        ScaleFactor = operand.ScaleFactor;
        UnscaledLocation = operand.UnscaledLocation;
        SrlParent = GContainer.FromParent(operand.Parent) ?? operand.SrlParent;
        EditMode = operand.EditMode;
    }

    /// <summary>
    /// Written as the runtime type, so the fields of each kind go out too.
    /// </summary>
    public string ToJson() => JsonSerializer.Serialize(this, GetType());

    public static T FromJson<T>(string controlJsonLine) where T : SrlOperand
    {
        return JsonSerializer.Deserialize<T>(Project.GetControlJsonString(controlJsonLine));
    }
}

public class SrlOpnLiteral : SrlOperand
{
    public string Value { get; set; }
    public bool Multiline { get; set; }

    public SrlOpnLiteral()
    {
    }

    public SrlOpnLiteral(OpnLiteral opnLiteral) : base(opnLiteral)
    {
        Value = opnLiteral.Value;
        Multiline = opnLiteral.Multiline;
    }
}

public class SrlOpnColor : SrlOperand
{
    /// <summary>
    /// The colour without its transparency, as ARGB.
    /// </summary>
    public int Color { get; set; }
    public int Transparency { get; set; }

    public SrlOpnColor()
    {
    }

    public SrlOpnColor(OpnColor opnColor) : base(opnColor)
    {
        Color = opnColor.SelectedColor.ToArgb();
        Transparency = opnColor.Transparency;
    }
}

public class SrlOpnBoolean : SrlOperand
{
    public bool Value { get; set; }

    public SrlOpnBoolean()
    {
    }

    public SrlOpnBoolean(OpnBoolean opnBoolean) : base(opnBoolean)
    {
        Value = opnBoolean.Value;
    }
}

/// <summary>
/// Functions keep their choice of function (abs, sin, ...) and, for trigonometry, the angle unit;
/// their inputs are operands of their own.
/// </summary>
public class SrlOpnFunction : SrlOperand
{
    public int FunctionType { get; set; }
    public bool Radians { get; set; }

    public SrlOpnFunction()
    {
    }

    public SrlOpnFunction(Operand operand, int functionType = 0, bool radians = false) : base(operand)
    {
        FunctionType = functionType;
        Radians = radians;
    }
}

public class SrlOpnMirror : SrlOperand
{
    public string SourceName { get; set; }
    public bool Expanded { get; set; } = true;
    public bool IsInternalMedia { get; set; }

    public SrlOpnMirror()
    {
    }

    public SrlOpnMirror(MirBase mirror) : base(mirror)
    {
        SourceName = mirror.Source?.Name ?? mirror.SourceName;
        Expanded = mirror.Expanded;
        IsInternalMedia = (mirror as MirMedImage)?.IsInternalMedia ?? false;
    }
}
