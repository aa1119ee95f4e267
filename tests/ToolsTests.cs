/*
 * Covers image lookup through CATGraphicPath, file checkout and workspace detection in VSDDSTools,
 * and binary serialization of VSDDataObject. The tests change process-wide environment variables
 * and write into new scratch folders, and those changes stay visible to later tests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using com.quavanex.alsavel.codegen.Infra.Interfaces;
using com.quavanex.alsavel.codegen.Infra.Tools;
using Xunit;

namespace com.quavanex.alsavel.codegen.Infra.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void GetImageLoadsBitmapFromGraphicPath()
        {
            // A 3 by 2 bitmap is saved and then looked up by file name, so a matching size proves
            // this very file was loaded.
            string folder = Folders.NewScratch();
            using (Bitmap bitmap = new Bitmap(3, 2))
            {
                bitmap.Save(Path.Combine(folder, "job3.png"), ImageFormat.Png);
            }
            // The leading semicolon leaves an empty first entry that the lookup has to get past.
            Environment.SetEnvironmentVariable("CATGraphicPath", ";" + folder);

            Assert.Equal(new Size(3, 2), VSDGlobalResourceHandler.GetImage("job3.png").Size);
            // An unknown name gives null rather than an exception.
            Assert.Null(VSDGlobalResourceHandler.GetImage("unknown.png"));
        }

        [Fact]
        public void CheckoutFileMakesFileWritable()
        {
            // Putting the repository stubs folder first on PATH means any tool started by name is
            // found there before the system copies.
            string stubs = Path.Combine(Folders.Repository, "stubs");
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // The space in the file name checks that such a path gets through checkout.
            string file = Path.Combine(Folders.NewScratch(), "my model.xml");
            File.WriteAllText(file, "<AlsaVelCodeGen />");
            // The file starts read-only, and a successful checkout must clear that flag.
            File.SetAttributes(file, FileAttributes.ReadOnly);

            Assert.True(VSDDSTools.CheckoutFile(file));
            Assert.False(new FileInfo(file).IsReadOnly);
            // Checking out a nonexistent file reports false.
            Assert.False(VSDDSTools.CheckoutFile(file + ".missing"));
        }

        [Fact]
        public void IsUnderAdeleProfileNeedsAdlWs()
        {
            // An unset or empty ADL_WS both count as outside a workspace, and a folder path counts
            // as inside.
            Environment.SetEnvironmentVariable("ADL_WS", null);
            Assert.False(VSDDSTools.IsUnderAdeleProfile());
            Environment.SetEnvironmentVariable("ADL_WS", "");
            Assert.False(VSDDSTools.IsUnderAdeleProfile());
            Environment.SetEnvironmentVariable("ADL_WS", Folders.Repository);
            Assert.True(VSDDSTools.IsUnderAdeleProfile());
        }

        [Fact]
        public void DataObjectKeepsTypeAndDataThroughSerialization()
        {
            VSDDataObject data = new VSDDataObject("Node", "<Item Id=\"1\" />");
            // Tag does not come back after deserialization, so it is not part of the serialized
            // state.
            data.Tag = "not carried";
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            formatter.Serialize(stream, data);
            // The stream must be rewound before the formatter can read back what it wrote.
            stream.Position = 0;
            VSDDataObject back = (VSDDataObject)formatter.Deserialize(stream);

            Assert.Equal("Node", back.Type);
            Assert.Equal("<Item Id=\"1\" />", back.Data);
            Assert.Null(back.Tag);
        }
    }
}
