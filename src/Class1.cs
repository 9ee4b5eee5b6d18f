/*
 * Wraps the BarTender Print SDK for three jobs: filling a label template's named substrings with
 * caller values and printing it (Print), reading page and print settings from a template (Show),
 * and exporting a template as an image file (PictureView). Callers set the properties first and
 * then call one method. Each public method creates its own Engine in a using block, starts it,
 * opens the template at templatePath and works on that LabelFormatDocument. No engine or document
 * is kept between calls. Print methods report "1" on success or a Chinese message string, Show
 * methods return raw setting values, and PictureView returns a bool.
 */
using System;
using System.Linq;
using Seagull.BarTender.Print;

namespace BarcodePrintDll
{
    /// <summary>
    /// Holds one print job's inputs in fields; PrintOne and PrintMore read them at call time, so
    /// every property must be set before either is called. modelName and modelValue start as null,
    /// not empty.
    /// </summary>
    public class Print
    {
        //路径
        private string templatePath = string.Empty;
        //本地打印机名
        private string printer = string.Empty;
        //打印数量
        private Int32 printCount = 1;
        //控件
        private string[] modelName;
        //控件值
        private string[][] modelValue;

        /// <summary>
        /// 副本路径
        /// </summary>
        public string TemplatePath
        {
            get { return templatePath; }
            set { templatePath = value; }
        }
        /// <summary>
        /// 打印机
        /// </summary>
        public string Printer
        {
            get { return printer; }
            set { printer = value; }
        }
        /// <summary>
        /// 打印数量
        /// </summary>
        public Int32 PrintCount
        {
            get { return printCount; }
            set { printCount = value; }
        }
        /// <summary>
        /// 控件
        /// </summary>
        public string[] ModelName
        {
            get { return modelName; }
            set { modelName = value; }
        }
        /// <summary>
        /// 控件值
        /// </summary>
        public string[][] ModelValue
        {
            // Jagged array whose inner index j pairs with ModelName[j]. PrintOne reads row q for
            // print pass q, while PrintMore reads only row 0.
            get { return modelValue; }
            set { modelValue = value; }
        }

        #region 一版打印
        /// <summary>
        /// 一页打印
        /// </summary>
        /// <returns></returns>
        public string PrintOne()
        {
            // Prints printCount labels, each filled from its own row of modelValue: pass q writes
            // row q into the matching substrings and then prints once. Example: names {"A","B"},
            // values {{"1","2"},{"3","4"}}, printCount 2 gives one label with A=1,B=2 and then one
            // with A=3,B=4. The engine is started and the template opened before any input check,
            // so a bad template path fails even when the inputs are also bad.
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion

                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion

                #region 标签赋值
                // A null ModelName or ModelValue throws NullReferenceException here instead of
                // returning a message. Any early return below skips Close and Stop, and only the
                // using block's dispose of the engine still runs.
                if (modelName.Length == 0)
                {
                    return "未传入控件名";
                }
                if (modelValue.Length == 0)
                {
                    return "未传入控件值";
                }
                // Pass q reads row q, so each of the first printCount rows must hold a value per name.
                if (modelValue.Length < printCount || modelValue.Take(printCount).Any(row => row.Length < modelName.Length))
                {
                    // Example: printCount 3 with only 2 rows returns here before anything prints.
                    // If printCount is 0 or negative, Take yields nothing, the check passes, the
                    // loop prints nothing, and the method still returns "1". A null row throws at
                    // row.Length.
                    return "控件名和值的数量不一致";
                }
                //打印机
                label.PrintSetup.PrinterName = printer;
                //判断打印信息中的标签的数量
                if (modelName.Length == label.SubStrings.Count)
                {
                    // Only the counts must match. Pairing is by trimmed name, not by position, so
                    // a template substring that matches no entry keeps the value it already had:
                    // either the template's value or, from pass 1 on, the value set in the
                    // previous pass. If a name appears twice, the later j wins.
                    for (Int32 q = 0; q < printCount; q++)
                    {
                        for (Int32 i = 0; i < label.SubStrings.Count; i++)
                        {
                            for (Int32 j = 0; j < modelName.Length; j++)
                            {
                                // The null-name check sits inside the substring loop, so it fires
                                // only if the template has at least one substring. Because passes
                                // run one after another, a null found in pass q returns after q
                                // labels have already been printed.
                                if (modelName[j] != null)
                                {
                                    //判断打印信息中的标签和模板中的标签名称是否一致
                                    if (modelName[j].Trim() == label.SubStrings[i].Name)
                                    {
                                        //给相应的标签赋值
                                        if (modelValue[q][j] != null)
                                        {
                                            // The name is trimmed before the comparison but the
                                            // template's substring name is not, and == is an
                                            // exact, case-sensitive match. The stored value is
                                            // trimmed as well, so leading and trailing spaces
                                            // never reach the label.
                                            label.SubStrings[i].Value = modelValue[q][j].Trim();
                                        }
                                        else
                                        {
                                            // Only a null value stops the job; an empty string is
                                            // written as-is. Labels from earlier passes have
                                            // already been printed by this point.
                                            return "控件值为空";
                                        }
                                    }
                                }
                                else
                                {
                                    return "控件名为空";
                                }
                            }
                        }
                        //打印
                        label.Print();
                    }
                }
                else
                {
                    // Reached when the template's substring count differs from the number of
                    // names. Example: 3 names against a template with 4 substrings returns this
                    // message and prints nothing.
                    return "控件名的数量不一致";
                }
                #endregion
                #region 销毁
                //直接关闭，并且不保存更改到文档
                label.Close(SaveOptions.DoNotSaveChanges);
                //关闭引擎
                bartenderEngine.Stop();
                #endregion

                // The document was closed without saving, so the assigned values never change the
                // template file; each call starts again from the saved template.
                return "1";
            }
        }
        #endregion

        #region 多版打印

        /// <summary>
        /// Fills the template once from row 0 and then prints that same label printCount times.
        /// Rows after the first are ignored. Like PrintOne, it starts the engine and opens the
        /// template before checking the inputs.
        /// </summary>
        public string PrintMore()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion

                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion

                #region 标签赋值
                // As in PrintOne, a null array throws here, and the early returns below skip Close
                // and Stop.
                if (modelName.Length == 0)
                {
                    return "未传入控件名";
                }
                if (modelValue.Length == 0)
                {
                    return "未传入控件值";
                }
                // Only row 0 is read, so its values must match the names one for one.
                if (modelName.Length != modelValue[0].Length)
                {
                    // Requires an exact match between the number of names and the values in row 0,
                    // not the at-least rule used in PrintOne. Example: 2 names with row 0 holding
                    // {"x","y","z"} returns this message.
                    return "控件名和值的数量不一致";
                }
                //判断打印信息中的标签的数量
                if (modelName.Length == label.SubStrings.Count)
                {
                    // Name matching follows PrintOne: trimmed, case-sensitive, and unmatched
                    // substrings keep their template values. Because there is a single fill pass,
                    // a null name or value returns before anything prints.
                    for (Int32 i = 0; i < label.SubStrings.Count; i++)
                    {
                        for (Int32 j = 0; j < modelName.Length; j++)
                        {
                            if (modelName[j] != null)
                            {
                                //判断打印信息中的标签和模板中的标签名称是否一致
                                if (modelName[j].Trim() == label.SubStrings[i].Name)
                                {
                                    //给相应的标签赋值
                                    if (modelValue[0][j] != null)
                                    {
                                        // Only modelValue[0] is read.
                                        label.SubStrings[i].Value = modelValue[0][j].Trim();
                                    }
                                    else
                                    {
                                        return "控件值为空";
                                    }
                                }
                            }
                            else
                            {
                                return "控件名为空";
                            }
                        }
                    }
                }
                else
                {
                    // The count check runs before the printer is set, so a mismatch returns
                    // without printing.
                    return "控件名的数量不一致";
                }
                //打印机
                label.PrintSetup.PrinterName = printer;
                //打印数量大于0时打印
                if (printCount > 0)
                {
                    // A printCount of 0 or less skips printing but still ends with "1", so "1"
                    // does not prove that a label was printed. Each Print call sends the identical
                    // filled label.
                    for (Int32 i = 0; i < printCount; i++)
                    {
                        //打印
                        label.Print();
                    }
                }
                #endregion

                #region 销毁
                //直接关闭，并且不保存更改到文档
                label.Close(SaveOptions.DoNotSaveChanges);
                //关闭引擎
                bartenderEngine.Stop();
                #endregion

                return "1";
            }
        }
        #endregion
    }
    /// <summary>
    /// Reads single settings from the template at TemplatePath. Every method starts its own engine
    /// and opens the file again, so reading several settings costs one engine start each.
    /// </summary>
    public class Show
    {
        private string templatePath = string.Empty;

        /// <summary>
        /// Must be set before any method is called; the default empty path is passed straight to
        /// Documents.Open.
        /// </summary>
        public string TemplatePath
        {
            get { return templatePath; }
            set { templatePath = value; }
        }

        #region 得到图片的控件
        /// <summary>
        /// 得到图片的控件
        /// </summary>
        /// <returns></returns>
        public string[] Model()
        {
            using (Engine bartenderEngine = new Engine())
            {
                // Starts as an empty array so that a template with no substrings returns length 0
                // instead of null.
                string[] backString = new string[0];
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion

                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion

                #region 返回控件列表
                if (label.SubStrings.Count > 0)
                {
                    backString = new string[label.SubStrings.Count];
                    for (int i = 0; i < label.SubStrings.Count; i++)
                    {
                        // Names come back in SubStrings order, untrimmed. The array can be passed
                        // as Print.ModelName, which then matches the template's substring count by
                        // construction.
                        backString[i] = label.SubStrings[i].Name;
                    }
                }
                #endregion

                return backString;
            }
        }
        #endregion

        #region 初始化 每个标签打印的份数
        /// <summary>
        /// 初始化 每个标签打印的份数
        /// </summary>
        /// <returns></returns>
        public Int32 IdenticalCopiesOfLabel()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // Returns straight from inside the using block; the document is never closed
                // explicitly, and only the engine is disposed.
                return label.PrintSetup.IdenticalCopiesOfLabel;
            }
        }
        #endregion

        #region 初始化 总份数
        /// <summary>
        /// 初始化 总份数
        /// </summary>
        /// <returns></returns>
        public Int32 NumberOfSerializedLabels()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // Same pattern: the template's saved print-setup value is read and returned
                // without changing anything.
                return label.PrintSetup.NumberOfSerializedLabels;
            }
        }
        #endregion

        #region 列数 每行打印几个标签
        /// <summary>
        /// 列数 每行打印几个标签
        /// </summary>
        /// <returns></returns>
        public Int32 LabelColumns()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // This and the following PageSetup getters differ only in which property they
                // return; the engine and document handling is identical.
                return label.PageSetup.LabelColumns;
            }
        }
        #endregion

        #region 行数 每打印几行就会换纸
        /// <summary>
        /// 行数 每打印几行就会换纸
        /// </summary>
        /// <returns></returns>
        public Int32 LabelRows()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.LabelRows;
            }
        }
        #endregion

        #region 纸名 进纸器
        /// <summary>
        /// 纸名 进纸器
        /// </summary>
        /// <returns></returns>
        public string PaperName()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.PaperName;
            }
        }
        #endregion

        #region 送纸器 纸张平台
        /// <summary>
        /// 送纸器 纸张平台
        /// </summary>
        /// <returns></returns>
        public string Tray()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // Returned as the string the SDK reports for the template's tray setting.
                return label.PageSetup.Tray;
            }
        }
        #endregion

        #region 列隙 表示标签的左右间距大小
        /// <summary>
        /// 列隙 表示标签的左右间距大小
        /// </summary>
        /// <returns></returns>
        public float LabelGapHorizontal()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // Gap, size and margin getters return the SDK's float values as-is, with no unit
                // conversion.
                return label.PageSetup.LabelGapHorizontal;
            }
        }
        #endregion

        #region 行隙 表示标签的上下间距大小
        /// <summary>
        /// 行隙 表示标签的上下间距大小
        /// </summary>
        /// <returns></returns>
        public float LabelGapVertical()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.LabelGapVertical;
            }
        }
        #endregion

        #region 标签高度
        /// <summary>
        /// 标签高度
        /// </summary>
        /// <returns></returns>
        public float LabelHeight()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.LabelHeight;
            }
        }
        #endregion

        #region 标签宽度
        /// <summary>
        /// 标签宽度
        /// </summary>
        /// <returns></returns>
        public float LabelWidth()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.LabelWidth;
            }
        }
        #endregion

        #region 页边距上
        /// <summary>
        /// 页边距上
        /// </summary>
        /// <returns></returns>
        public float MarginTop()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.MarginTop;
            }
        }
        #endregion

        #region 页边距下
        /// <summary>
        /// 页边距下
        /// </summary>
        /// <returns></returns>
        public float MarginBottom()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.MarginBottom;
            }
        }
        #endregion

        #region 页边距右
        /// <summary>
        /// 页边距右
        /// </summary>
        /// <returns></returns>
        public float MarginRight()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.MarginRight;
            }
        }
        #endregion

        #region 页边距左
        /// <summary>
        /// 页边距左
        /// </summary>
        /// <returns></returns>
        public float MarginLeft()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.MarginLeft;
            }
        }
        #endregion

        #region 纸张高度
        /// <summary>
        /// 纸张高度
        /// </summary>
        /// <returns></returns>
        public float PaperHeight()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.PaperHeight;
            }
        }
        #endregion

        #region 纸张宽度
        /// <summary>
        /// 纸张宽度
        /// </summary>
        /// <returns></returns>
        public float PaperWidth()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                return label.PageSetup.PaperWidth;
            }
        }
        #endregion

        #region 标签匝直径 注：为无限加载模式保留
        /// <summary>
        /// 标签匝直径 注：为无限加载模式保留
        /// </summary>
        /// <returns></returns>
        public float LabelHoleDiameter()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // Read from PageSetup like the other sizes and returned unchanged.
                return label.PageSetup.LabelHoleDiameter;
            }
        }
        #endregion

        #region 标签形状
        /// <summary>
        /// 标签形状
        /// </summary>
        /// <returns></returns>
        public string LabelShape()
        {
            // Turns the LabelCorners and LabelShape values, compared by their enum names through
            // ToString, into one of three Chinese descriptions. The checks run in order and the
            // first match returns.
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                // Square corners with Rectangle shape gives the square-box text. Square with
                // Ellipse matches none of the three checks and falls through to the final message.
                if (label.PageSetup.LabelCorners.ToString() == "Square")
                {
                    if (label.PageSetup.LabelShape.ToString() == "Rectangle")
                    {
                        return "方框";
                    }
                }
                // Round corners with Rectangle shape gives the rounded-rectangle text.
                if (label.PageSetup.LabelCorners.ToString() == "Round")
                {
                    if (label.PageSetup.LabelShape.ToString() == "Rectangle")
                    {
                        return "圆角矩形";
                    }
                }
                // Round corners with Ellipse shape gives the ellipse text. This repeats the corner
                // test from the previous block, so the order of these two blocks does not change
                // the result.
                if (label.PageSetup.LabelCorners.ToString() == "Round")
                {
                    if (label.PageSetup.LabelShape.ToString() == "Ellipse")
                    {
                        return "椭圆";
                    }
                }
                // Returned for every other pairing of corner and shape names, so callers must
                // handle this text as a not-found result rather than a shape.
                return "未得到该标签的形状！";
            }
        }
        #endregion
    }
    /// <summary>
    /// Exports the template at TemplatePath as an image file. TemplatePath, PictureSavePath and
    /// PictureSaveType are all read by PictureCreate, so set all three first.
    /// </summary>
    public class PictureView
    {
        //路径
        private string templatePath = string.Empty;
        //保存路径
        private string pictureSavePath = string.Empty;
        //保存文件类型
        private string pictureSaveType = string.Empty;

        /// <summary>
        /// 模板路径
        /// </summary>
        public string TemplatePath
        {
            get { return templatePath; }
            set { templatePath = value; }
        }
        /// <summary>
        /// 图片生成文件
        /// </summary>
        public string PictureSavePath
        {
            get { return pictureSavePath; }
            set { pictureSavePath = value; }
        }
        /// <summary>
        /// 保存文件类型
        /// </summary>
        public string PictureSaveType
        {
            get { return pictureSaveType; }
            set { pictureSaveType = value; }
        }

        /// <summary>
        /// Picks the image format from PictureSaveType and writes the file to PictureSavePath. The
        /// type is trimmed and then matched case-sensitively against "BMP", "JPEG", "GIF", "PNG"
        /// and "IMG", so " PNG " works but "png" does not. A null type throws at Trim.
        /// </summary>
        public Boolean PictureCreate()
        {
            using (Engine bartenderEngine = new Engine())
            {
                #region 启动
                //启动BarTender Print引擎
                bartenderEngine.Start();
                #endregion
                #region 加载模板
                //加载模板
                LabelFormatDocument label = bartenderEngine.Documents.Open(templatePath);
                #endregion
                #region 判断保存路径生成不同格式的图片
                if (pictureSaveType.Trim() == "BMP")
                {
                    // Every branch uses the same settings: 256 colors, resolution 96, and
                    // overwriting any existing file at the path. Only ImageType differs between
                    // branches.
                    label.ExportImageToFile(pictureSavePath, ImageType.BMP, ColorDepth.ColorDepth256, new Resolution(96), OverwriteOptions.Overwrite);
                    // true means the export call returned; an exception from the SDK is not caught
                    // and reaches the caller.
                    return true;
                }
                if (pictureSaveType.Trim() == "JPEG")
                {
                    label.ExportImageToFile(pictureSavePath, ImageType.JPEG, ColorDepth.ColorDepth256, new Resolution(96), OverwriteOptions.Overwrite);
                    return true;
                }
                if (pictureSaveType.Trim() == "GIF")
                {
                    label.ExportImageToFile(pictureSavePath, ImageType.GIF, ColorDepth.ColorDepth256, new Resolution(96), OverwriteOptions.Overwrite);
                    return true;
                }
                if (pictureSaveType.Trim() == "PNG")
                {
                    label.ExportImageToFile(pictureSavePath, ImageType.PNG, ColorDepth.ColorDepth256, new Resolution(96), OverwriteOptions.Overwrite);
                    return true;
                }
                if (pictureSaveType.Trim() == "IMG")
                {
                    label.ExportImageToFile(pictureSavePath, ImageType.IMG, ColorDepth.ColorDepth256, new Resolution(96), OverwriteOptions.Overwrite);
                    return true;
                }
                #endregion
                // Reached when the type matched none of the five names. No file is written in that
                // case, but the engine was still started and the template opened.
                return false;
            }
        }
    }
}
