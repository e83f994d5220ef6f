using GenIA.GFormControls;
using GenIA.Properties;

namespace GenIA;

/// <summary>
/// A scrolling tool window, kept off the taskbar and centered on its parent.
/// </summary>
public class FrmZoomImage : Form
{
    private readonly GPanel PnlZoomingImage;
    private System.ComponentModel.IContainer components;

    public FrmZoomImage(System.Drawing.Image zoomingImage)
    {
        PnlZoomingImage = new();

        InitializeComponent();
        
        // Icon
        Icon = Resources.LampIcon;

        // Size the window to an appropriate size (1/2 x 1/2 of the screen size)
        Size = new((Screen.PrimaryScreen?.Bounds.Width ?? Size.Width) / 2, (Screen.PrimaryScreen?.Bounds.Height ?? Size.Height) / 2);

        // Set the zooming image
        PnlZoomingImage.BackgroundImage = zoomingImage;
        
        // Resize the panel to the image size
        PnlZoomingImage.ClientSize = zoomingImage.Size;

        // Add the bordered panel; the window shrinks to a smaller image and scrolls for a larger one
        PnlZoomingImage.BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(PnlZoomingImage);
        
        // For example, a 400x300 image in a 944x501 client gives a 420x320 client. A larger image
        // keeps the window size, and AutoScroll adds scrollbars.
        if (PnlZoomingImage.Width + 20 < ClientSize.Width)
        {
            ClientSize = new(PnlZoomingImage.Width + 20, ClientSize.Height);
        }
        
        if (PnlZoomingImage.Height + 20 < ClientSize.Height)
        {
            ClientSize = new(ClientSize.Width, PnlZoomingImage.Height + 20);
        }
        
        PnlZoomingImage.Show();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        AutoScroll = true;
        ClientSize = new Size(469, 248);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        Name = "FrmZoomImage";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Zoom";
        ResumeLayout(false);
    }
}
