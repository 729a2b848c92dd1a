using System;
using System.Linq;
using System.Windows.Forms;
using P7SViewer;
using Xunit;

public class P7SViewerTests
{
    [Fact]
    public void StartOpensMainWindowWithItsResources()
    {
        bool opened = false;
        Ui.Start(typeof(FormP7SViewer).Assembly.GetType("P7SViewer.Program"), new string[0], f =>
        {
            FormP7SViewer form = Assert.IsType<FormP7SViewer>(f);
            Assert.Equal(30, Ui.Field<ImageList>(form, "imageList").Images.Count);
            Assert.NotNull(form.Icon);
            opened = true;
        });
        Assert.True(opened);
    }
}
