// Uses BarcodePrintDll as a caller would:
//   dotnet run --project example -- TEMPLATE PRINTER IMAGEFILE TYPE ROW...
// Each ROW is one label's values, comma-separated, in field order.
using System;
using System.Linq;
using BarcodePrintDll;

// Four leading arguments are required; the label rows may be absent, and then PrintOne and
// PrintMore return a message instead of printing.
if (args.Length < 4)
{
    Console.Error.WriteLine("usage: TEMPLATE PRINTER IMAGEFILE TYPE ROW...");
    return 1;
}
string template = args[0];
// Every argument after the fourth becomes one row, split on commas with no quoting, so
// "Widget,0001" gives {"Widget", "0001"} and a value cannot itself contain a comma.
string[][] rows = args.Skip(4).Select(row => row.Split(',')).ToArray();

Show show = new Show { TemplatePath = template };
// The template's field names, in file order, become ModelName, so each row must give its values in
// that order and in that number.
string[] names = show.Model();
Console.WriteLine("Model: " + string.Join(", ", names));
Console.WriteLine("IdenticalCopiesOfLabel: " + show.IdenticalCopiesOfLabel());
Console.WriteLine("NumberOfSerializedLabels: " + show.NumberOfSerializedLabels());
Console.WriteLine("LabelColumns: " + show.LabelColumns());
Console.WriteLine("LabelRows: " + show.LabelRows());
Console.WriteLine("PaperName: " + show.PaperName());
Console.WriteLine("Tray: " + show.Tray());
Console.WriteLine("LabelGapHorizontal: " + show.LabelGapHorizontal());
Console.WriteLine("LabelGapVertical: " + show.LabelGapVertical());
Console.WriteLine("LabelHeight: " + show.LabelHeight());
Console.WriteLine("LabelWidth: " + show.LabelWidth());
Console.WriteLine("MarginTop: " + show.MarginTop());
Console.WriteLine("MarginBottom: " + show.MarginBottom());
Console.WriteLine("MarginRight: " + show.MarginRight());
Console.WriteLine("MarginLeft: " + show.MarginLeft());
Console.WriteLine("PaperHeight: " + show.PaperHeight());
Console.WriteLine("PaperWidth: " + show.PaperWidth());
Console.WriteLine("LabelHoleDiameter: " + show.LabelHoleDiameter());
Console.WriteLine("LabelShape: " + show.LabelShape());

// PrintCount equals the number of rows, so PrintOne prints every row once while PrintMore prints
// the first row that many times.
Print print = new Print
{
    TemplatePath = template,
    Printer = args[1],
    ModelName = names,
    ModelValue = rows,
    PrintCount = rows.Length
};
Console.WriteLine("PrintOne: " + print.PrintOne());
Console.WriteLine("PrintMore: " + print.PrintMore());

// TYPE must name an image type in matching case, though surrounding spaces are allowed; otherwise
// PictureCreate returns false.
PictureView pictureView = new PictureView { TemplatePath = template, PictureSavePath = args[2], PictureSaveType = args[3] };
Console.WriteLine("PictureCreate: " + pictureView.PictureCreate());
return 0;
