using System.Text.Json;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Writes blocks for project files. The keys are the names of the blocks' properties, which are
/// also the parameters of their JSON constructors, so System.Text.Json can build them back; keys
/// that are not constructor parameters (HasStop) are set on the new block afterwards.
/// </summary>
internal static class FlowControlJson
{
    /// <summary>
    /// What every block keeps: name, zoom, place, parent, edit mode, expansion, mark and stop.
    /// </summary>
    public static Dictionary<string, object> GetCommonValues(FlowControl flowControl)
    {
        return new Dictionary<string, object>
        {
            ["Name"] = flowControl.Name,
            ["ScaleFactor"] = flowControl.ScaleFactor,
            ["UnscaledLocation"] = flowControl.UnscaledLocation,
            ["SrlParent"] = GContainer.FromParent(flowControl.Parent) ?? flowControl.SrlParent,
            ["EditMode"] = flowControl.EditMode,
            ["Expanded"] = flowControl.Expanded,
            ["DestinationMark"] = flowControl.DestinationMark,
            ["HasStop"] = flowControl.HasStop
        };
    }

    /// <summary>
    /// The common values plus the next block's name and the block's own values.
    /// </summary>
    public static string Serialize(FlwSequential flwSequential, params (string Key, object Value)[] values)
    {
        var dictionary = GetCommonValues(flwSequential);
        dictionary["NextFlowControlName"] = flwSequential.NextFlowControl?.Name ?? flwSequential.NextFlowControlName;

        foreach (var (key, value) in values)
            dictionary[key] = value;

        return JsonSerializer.Serialize(dictionary);
    }

    public static string Serialize(Dictionary<string, object> values)
    {
        return JsonSerializer.Serialize(values);
    }

    /// <summary>
    /// Reads one "{Type:json}" line of progcontrols.json.
    /// </summary>
    public static T Deserialize<T>(string typeAndJson)
    {
        return JsonSerializer.Deserialize<T>(Project.GetControlJsonString(typeAndJson));
    }
}
