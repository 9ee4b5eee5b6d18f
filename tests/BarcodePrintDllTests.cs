/*
 * Tests BarcodePrintDll's Show, Print and PictureView against the text-file engine, whose
 * templates are Name=Value lines and whose printer writes one console line per label. Each test
 * writes its template with WriteTemplate into a temporary folder that belongs to that test alone.
 * Print results are checked both by the returned string and by the console lines that Printed
 * captures. Parallel runs are switched off because the capture swaps the process-wide Console.Out.
 */
using System;
using System.IO;
using BarcodePrintDll;
using Xunit;

// Print() writes to Console.Out, which the print tests redirect.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BarcodePrintDll.Tests
{
    public class BarcodePrintDllTests : IDisposable
    {
        /// <summary>
        /// These match the field names in NewPrint's template, in the same order.
        /// </summary>
        private static readonly string[] Names = { "Name", "Code" };
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder, and
        /// Dispose deletes it recursively together with its files.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("barcodeprintdll").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string WriteTemplate(params string[] lines)
        {
            // Every template goes to the same file name, so a second call in one test overwrites
            // the first.
            string path = Path.Combine(folder, "label.txt");
            File.WriteAllLines(path, lines);
            return path;
        }

        private Print NewPrint(string[] names, string[][] rows)
        {
            // The template's values are never printed; the expected lines show each field carrying
            // the row's value instead.
            return new Print
            {
                TemplatePath = WriteTemplate("Name=Template", "Code=0000"),
                Printer = "Zebra",
                ModelName = names,
                ModelValue = rows
            };
        }

        private static string[] Printed(Func<string> job, out string result)
        {
            // The old writer is restored in finally, so a job that throws cannot leave later tests
            // writing into this capture.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                result = job();
            }
            finally
            {
                Console.SetOut(console);
            }
            // RemoveEmptyEntries drops the empty piece after the final newline, so "a\nb\n" gives
            // {"a", "b"}.
            return printed.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void PrintOnePrintsOneLabelPerRowOnTheNamedPrinter()
        {
            // The padded name " Code " still matches the template's Code field, and " Gadget "
            // prints as Gadget, so both names and values are trimmed.
            Print print = NewPrint(new[] { "Name", " Code " }, new[] { new[] { "Widget", "0001" }, new[] { " Gadget ", "0002" } });
            print.PrintCount = 2;

            string[] printed = Printed(print.PrintOne, out string result);

            // "1" is the success result for both print methods.
            Assert.Equal("1", result);
            Assert.Equal(new[] { "Zebra: Name=Widget; Code=0001", "Zebra: Name=Gadget; Code=0002" }, printed);
        }

        [Fact]
        public void PrintMorePrintsTheFirstRowPrintCountTimes()
        {
            Print print = NewPrint(Names, new[] { new[] { "Widget", "0001" } });
            // One row with a count of three gives three identical lines.
            print.PrintCount = 3;

            string[] printed = Printed(print.PrintMore, out string result);

            Assert.Equal("1", result);
            Assert.Equal(new[] { "Zebra: Name=Widget; Code=0001", "Zebra: Name=Widget; Code=0001", "Zebra: Name=Widget; Code=0001" }, printed);
        }

        [Fact]
        public void PrintOneAndPrintMoreReturnAMessageForBadNamesOrValues()
        {
            string[][] oneRow = { new[] { "Widget", "0001" } };
            // In order, the cases are: no names, no rows, fewer names than template fields, a null
            // value, a null name, and rows of different lengths.
            AssertBothReturn("未传入控件名", new string[0], oneRow);
            AssertBothReturn("未传入控件值", Names, new string[0][]);
            AssertBothReturn("控件名的数量不一致", new[] { "Name" }, new[] { new[] { "Widget" } });
            AssertBothReturn("控件值为空", Names, new[] { new[] { "Widget", null } });
            AssertBothReturn("控件名为空", new[] { "Name", null }, oneRow);
            AssertBothReturn("控件名和值的数量不一致", Names, new[] { new[] { "Widget" }, oneRow[0] });
            // A count larger than the number of rows is rejected before any label is printed, as
            // the empty capture shows.
            Print moreLabelsThanRows = NewPrint(Names, oneRow);
            moreLabelsThanRows.PrintCount = 2;
            Assert.Empty(Printed(moreLabelsThanRows.PrintOne, out string result));
            Assert.Equal("控件名和值的数量不一致", result);
        }

        private void AssertBothReturn(string message, string[] names, string[][] rows)
        {
            // Each method gets a fresh Print, so the first call cannot change what the second one
            // sees.
            Assert.Equal(message, NewPrint(names, rows).PrintOne());
            Assert.Equal(message, NewPrint(names, rows).PrintMore());
        }

        [Fact]
        public void ModelListsTheFieldNamesInTemplateOrder()
        {
            Show show = new Show { TemplatePath = WriteTemplate("Name=Widget", "LabelWidth=60", "Code=0001", "Lot=7") };

            // LabelWidth is taken as a page setting, so it is not listed; the fields keep file
            // order.
            Assert.Equal(new[] { "Name", "Code", "Lot" }, show.Model());
        }

        [Fact]
        public void ShowReadsThePrintSettings()
        {
            Show show = new Show { TemplatePath = WriteTemplate("IdenticalCopiesOfLabel=2", "NumberOfSerializedLabels=5") };

            Assert.Equal(2, show.IdenticalCopiesOfLabel());
            Assert.Equal(5, show.NumberOfSerializedLabels());
        }

        [Fact]
        public void ShowReadsThePageSettings()
        {
            Show show = new Show
            {
                TemplatePath = WriteTemplate("LabelColumns=2", "LabelRows=8", "PaperName=A4", "Tray=Tray 1",
                    "LabelGapHorizontal=2.5", "LabelGapVertical=3", "LabelHeight=30", "LabelWidth=60",
                    "MarginTop=10", "MarginBottom=11", "MarginRight=5", "MarginLeft=6",
                    "PaperHeight=297", "PaperWidth=210", "LabelHoleDiameter=1.5")
            };

            Assert.Equal(2, show.LabelColumns());
            Assert.Equal(8, show.LabelRows());
            Assert.Equal("A4", show.PaperName());
            Assert.Equal("Tray 1", show.Tray());
            // "2.5" is parsed with the invariant culture, so the result does not depend on the
            // machine's decimal separator.
            Assert.Equal(2.5f, show.LabelGapHorizontal());
            Assert.Equal(3f, show.LabelGapVertical());
            Assert.Equal(30f, show.LabelHeight());
            Assert.Equal(60f, show.LabelWidth());
            Assert.Equal(10f, show.MarginTop());
            Assert.Equal(11f, show.MarginBottom());
            Assert.Equal(5f, show.MarginRight());
            Assert.Equal(6f, show.MarginLeft());
            Assert.Equal(297f, show.PaperHeight());
            Assert.Equal(210f, show.PaperWidth());
            Assert.Equal(1.5f, show.LabelHoleDiameter());
        }

        [Theory]
        [InlineData("Square", "Rectangle", "方框")]
        [InlineData("Round", "Rectangle", "圆角矩形")]
        [InlineData("Round", "Ellipse", "椭圆")]
        [InlineData("Square", "Ellipse", "未得到该标签的形状！")]
        public void LabelShapeNamesTheCornerAndShapeCombination(string corners, string shape, string expected)
        {
            // Only three of the four corner and shape pairs have a name; Square with Ellipse
            // returns the fallback message.
            Show show = new Show { TemplatePath = WriteTemplate("LabelCorners=" + corners, "LabelShape=" + shape) };

            Assert.Equal(expected, show.LabelShape());
        }

        [Fact]
        public void PictureCreateExportsAKnownTypeAndNothingForAnUnknownOne()
        {
            string picture = Path.Combine(folder, "label.png");
            // " PNG " is accepted despite its spaces, and the written header shows that
            // PictureCreate asks for ColorDepth256 at 96 dpi.
            PictureView pictureView = new PictureView { TemplatePath = WriteTemplate("Name=Widget", "Code=0001"), PictureSavePath = picture, PictureSaveType = " PNG " };

            Assert.True(pictureView.PictureCreate());
            // Newlines are normalised so the comparison holds on any platform.
            Assert.Equal("PNG ColorDepth256 96 dpi\nName=Widget\nCode=0001\n", File.ReadAllText(picture).Replace(Environment.NewLine, "\n"));

            // The file is deleted first so that the Exists check proves the rejected lowercase
            // type wrote nothing.
            File.Delete(picture);
            pictureView.PictureSaveType = "png";
            Assert.False(pictureView.PictureCreate());
            Assert.False(File.Exists(picture));
        }
    }
}
