using System.ComponentModel;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A media file of the project (image or audio), kept in the project's media folder. Internal media
/// come with the program and are never saved.
/// </summary>
public class SrcMedia : SourceControl
{
    public enum MediaTypes { Image, Audio }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsInternalMedia { get; set; }

    /// <summary>
    /// The file's name inside the media folder.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string FileName { get; set; }

    public string FilePath => FileName == null ? null : Path.Combine(Project.MediaPath ?? string.Empty, FileName);

    public SrcMedia()
    {
    }

    public SrcMedia(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string fileName, bool isInternalMedia)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        FileName = fileName;
        IsInternalMedia = isInternalMedia;
    }

    public SrcMedia(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, string fileName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        FileName = fileName;
    }
}
