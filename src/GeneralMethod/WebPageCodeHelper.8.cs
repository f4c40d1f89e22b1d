/*
 * Emits React/TSX source text, built from Ant Design Pro style components, into a caller-supplied
 * StringBuilder so that a generated page contains an attachment field and a row of dashboard
 * charts. BuildEditFileUpload appends one full-width column holding one of two things. The first
 * is a single picture-card uploader with a hidden image preview group, used for attachment type
 * "1". The second is a multi-file upload form field with its own hidden preview image.
 * BuildIndexChart appends one grid row with up to three chart columns. Each chart column's props
 * are read from a JSON chart setting. Both methods add StartIndex to every tab depth and write
 * lines strictly in order, so each must be called exactly where its fragment belongs in the
 * surrounding markup. The emitted code uses names such as fileList, setFileList, uploadFile,
 * deletePicture, confirm, message, searchParams and FChart/SChart/TChart, which the generated
 * component has to declare.
 */
using AlsaRen.Common.Model;
using Newtonsoft.Json;
using System;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 页面代码帮助类
    /// </summary>
    public partial class WebPageCodeHelper
    {
        /// <summary>
        /// 构建附件控件
        /// </summary>
        /// <param name="_Index"></param>
        /// <param name="attachmentLayoutModel"></param>
        /// <param name="StartIndex"></param>
        public static void BuildEditFileUpload(StringBuilder _Index, AttachmentLayoutModel attachmentLayoutModel, int StartIndex = 0)
        {
            // The column spans the whole 24-unit grid. Every nested element below is written one
            // tab deeper than its parent, counting from 6 + StartIndex, so the emitted TSX stays
            // consistently indented wherever the caller places it.
            _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "<Col span={24}>");

            // Only the exact string "1" selects the image mode. Any other value, including null or
            // "01", falls through to the general file-upload branch below.
            if (attachmentLayoutModel.Attachment_Type == "1")
            {
                // When UploadAttachment is false, this branch emits only the hidden preview group
                // that follows. Existing images can then still be previewed without an upload
                // button.
                if (attachmentLayoutModel.UploadAttachment)
                {

                    // This is the image uploader: a picture-card list limited to one file by
                    // maxCount, bound to the fileList state. The "{{" opened for fieldProps is
                    // closed by the two separate "}" lines written just before "/>".
                    _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "<ProFormUploadButton");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "name=\"files\"");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "label=\"" + attachmentLayoutModel.AttachmentTitle +"\"");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "fileList={fileList}");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "listType=\"picture-card\"");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "fieldProps={{");
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "beforeUpload,");
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "maxCount: 1,");
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "onPreview: handlePreview,");
                    // The emitted customRequest replaces the component's default upload. It packs
                    // the file, the TableType value and the file name into FormData.
                    // ShowAttachmentValue is placed between single quotes, so the page receives it
                    // as a JavaScript string literal.
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "customRequest: async (info) => {");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "const formData = new FormData();");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "formData.append('files', info.file);");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "formData.append('TableType', '" + (attachmentLayoutModel.ShowAttachmentValue) + "');");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "formData.append('ImageName', typeof info.file !== 'string' ? info.file?.name : '');");
                    // The emitted code calls uploadFile only when the upload info has a filename.
                    // Otherwise it shows an error message and leaves fileList unchanged.
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "if (info.filename) {");
                    _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "const success = await uploadFile(formData)");
                    _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "if (success) {");
                    // On a successful response the whole list is replaced by a single entry built
                    // from the returned ImageId, ImageName, ImageUrl and ImagePath. This matches
                    // maxCount 1, so a second upload overwrites the first instead of appending.
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "const list = [{");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "uid: `${success.ImageId}`, // 注意，这个uid一定不能少，否则上传失败");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "name: success.ImageName,");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "status: 'done',");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "url: success.ImageUrl, // url 是展示在页面上的绝对链接");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "imgUrl: success.ImagePath  // + success.ImageUrl,");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "}]");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "setFileList(list)");
                    _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "} else {");
                    _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "message.error(\"您上传的图片不存在.\")");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "},");
                    // The emitted removal handler asks for confirmation first. Its onOk only drops
                    // the entry from local state and makes no server call. It returns true on
                    // success, or false after showing an error if an exception is thrown.
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "onChange: async (info: any) => {");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "if (info.file.status === 'removed') {");
                    _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "confirm({");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "title: '确认删除该图片吗？',");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "icon: <ExclamationCircleOutlined />,");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "// content: 'When clicked the OK button, this dialog will be closed after 1 second',");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "async onOk() {");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "const deleteLoading = message.loading('正在删除...')");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "try {");
                    // The emitted code looks the entry up by uid and splices only when the index
                    // is not -1. Without that guard, splice(-1, 1) would remove the last file
                    // instead of doing nothing.
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "const deleteIndex = fileList?.findIndex((n: any) => n.uid === info.file.uid)");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "if (deleteIndex !== -1) {");
                    _Index.AppendLine(CommonHelper.GetTabChar(15 + StartIndex) + "const files = [...fileList]");
                    _Index.AppendLine(CommonHelper.GetTabChar(15 + StartIndex) + "files.splice(deleteIndex, 1)");
                    _Index.AppendLine(CommonHelper.GetTabChar(15 + StartIndex) + "setFileList(files)");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "deleteLoading()");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "return true");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "} catch (error) {");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "deleteLoading()");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "message.error(\"删除失败\")");
                    _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "return false");
                    _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "},");
                    _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "onCancel() { },");
                    _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "});");
                    _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "}");
                    _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "/>");
                    _Index.AppendLine("");
                }

                // The preview group is rendered only when fileList has entries and sits inside a
                // display:none div. Only its modal preview becomes visible, driven by the
                // imagePreviewVisible state and updated through setImagePreviewVisible.
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{/* 图片预览组件 */}");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{fileList && fileList.length > 0 && <div style={{ display: 'none' }}>");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "<Image.PreviewGroup");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "preview={{");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "visible: imagePreviewVisible,");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "onVisibleChange: vis => {");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "setImagePreviewVisible(vis)");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "}}>");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "{");
                // Each image uses its url both as source and as React key.
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "fileList.map((n) => <Image src={n.url} key={n.url} />)");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "</Image.PreviewGroup>");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "</div>}");
            }
            else
            {

                // This is the general attachment branch: a multi-file field named ImgList with
                // fixed label widths (3 for the label, 20 for the wrapper). A required-rule makes
                // the form refuse submission while the list is empty.
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{/* 上传文件组件 */}");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "<ProFormUploadButton");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "name=\"ImgList\"");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "title=\"选择文件\"");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "label=\"上传文件\"");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "wrapperCol={{ span: 20 }}");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "labelCol={{ span: 3 }}");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "// max={0} // 设置每次上传文件的个数");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "// 附件默认要求必传，可以取消限制");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "rules={[");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "{");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "required: true,");
                // The validation message appends the accepted types with every dot removed, for
                // example ".pdf,.docx" becomes "pdf,docx". A null or whitespace-only Accept_Type
                // adds no suffix.
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "message: '请上传资质文件" + (!string.IsNullOrWhiteSpace(attachmentLayoutModel.Accept_Type) ? ("，文件类型为" + attachmentLayoutModel.Accept_Type.Replace(".", "")) : "") + "',");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "]}");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "fieldProps={{");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "name: 'files',");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "// listType: 'picture-card',");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "className: 'upload-list-inline',");
                // This check compares against the empty string only, unlike the check above. A
                // null Accept_Type therefore still emits an accept entry, and null concatenates as
                // empty text, giving accept: ''.
                if (attachmentLayoutModel.Accept_Type != "")
                {
                    _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "accept: '" + (attachmentLayoutModel.Accept_Type) + "', // 上传的文件格式");
                }
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "// defaultFileList: priviewFileList,");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "fileList,");

                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "multiple: true,");
                // In the emitted onPreview, files whose MIME type contains "image/" are previewed
                // by setting priviewImage. A file with no url or preview yet gets a value from
                // getBase64; otherwise its url is used.
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "onPreview: async (file) => {");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "if (file.type && file.type?.indexOf('image/') > -1) { // 未上传的文件 如果是图片类型的");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "if (!file.url && !file.preview) {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "setPriviewImage(await getBase64(file.lastModifiedDate))");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "} else {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "setPriviewImage(file?.url)");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "}");

                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "} else {");
                // Files that are not images are classified by their last dot-separated name
                // segment. For example "scan.final.jpg" yields "jpg" and is previewed, while
                // "report.PDF" yields "PDF". That value is not in the lowercase list, so it is
                // opened with window.open if it has a url.
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "const filenameSplitPointArr = file.fileName?.split('.') || []");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "if (['png', 'jpg', 'jpeg'].indexOf(filenameSplitPointArr[filenameSplitPointArr?.length - 1]) > -1) {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "setPriviewImage(file?.url)");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "else if (file?.url) {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "window.open(file?.url)");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "},");
                // Returning false from beforeUpload stops the upload component from sending the
                // files. The selected batch is only appended to fileList state, so the files are
                // held locally in the form.
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "beforeUpload: (file, files) => {");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "setFileList([...fileList, ...files])");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "return false");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "},");
                // In the emitted removal logic, an entry without deletepath counts as never stored
                // on the server. It is spliced out of the list immediately without a confirmation
                // dialog, and the handler returns before reaching confirm.
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "onChange: async (info: any) => {");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "if (info.file.status === 'removed') {");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "// 如果在待上传列表中找到，则说明当前图片没有上传服务器，可直接删除");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "const index = fileList.findIndex(n => n.uid === info.file.uid);");
                _Index.AppendLine("");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "if (!info.file?.deletepath) {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "const newFileList = fileList.slice();");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "newFileList.splice(index, 1);");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "setFileList(newFileList)");
                _Index.AppendLine("");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "return");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "confirm({");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "title: '确认删除该文件吗？',");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "icon: <ExclamationCircleOutlined />,");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "async onOk() {");
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "const deleteLoading = message.loading('正在删除...')");
                // For stored files, deletePicture receives the deletepath, the uid, an empty third
                // argument and Storage_TableName as a quoted literal. The list is updated only
                // when the call reports success; otherwise a failure message is shown and the
                // entry remains.
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "const success = await deletePicture(info.file?.deletepath, info.file?.uid, '', '" + (attachmentLayoutModel.Storage_TableName) + "')");
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "deleteLoading()");
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "if (success) {");
                _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "const files = [...fileList]");
                _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "files.splice(index, 1)");
                _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "setFileList(files)");
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "else {");
                _Index.AppendLine(CommonHelper.GetTabChar(14 + StartIndex) + "message.error(\"删除失败\")");
                _Index.AppendLine(CommonHelper.GetTabChar(13 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "},");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "onCancel() {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "},");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "});");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "}}");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "/>");

                // This hidden Image exists only for its preview modal, which is open while
                // priviewImage is non-empty. Closing the modal resets priviewImage to '', so the
                // next onPreview call can open it again.
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{/* 查看文件组件 */}");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "<div style={{ display: 'none' }}>");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "<Image width={100} height={100} src={priviewImage} style={{ objectFit: \"contain\", display: 'none' }}");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "preview={{");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "visible: !!priviewImage,");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "onVisibleChange: value => {");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "if (!value) {");
                _Index.AppendLine(CommonHelper.GetTabChar(12 + StartIndex) + "setPriviewImage('');");
                _Index.AppendLine(CommonHelper.GetTabChar(11 + StartIndex) + "}");
                _Index.AppendLine(CommonHelper.GetTabChar(10 + StartIndex) + "},");
                _Index.AppendLine(CommonHelper.GetTabChar(9 + StartIndex) + "}} />");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "</div>");
            }

            // Closes the column opened at the start. This line is written for both attachment
            // branches, so every call emits a balanced Col element.
            _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "</Col>");
        }

        /// <summary>
        /// 构建主页图表代码
        /// </summary>
        /// <param name="_Index"></param>
        /// <param name="webPageCodeModel"></param>
        /// <param name="ChartCount"></param>
        /// <param name="StartIndex"></param>
        public static void BuildIndexChart(StringBuilder _Index,WebPageCodeModel webPageCodeModel, int ChartCount, int StartIndex) 
        {
            // Integer division sets each chart's xl column span: ChartCount 1 gives 24, 2 gives
            // 12, 3 gives 8 and 5 gives 4. A ChartCount of 0 throws DivideByZeroException. The
            // span depends on the passed count, not on how many of the three charts below are
            // actually emitted.
            int _Value = 24 / ChartCount;

            #region 构建图表展示
            // The Row is always written and closed, even when none of the three charts qualify, in
            // which case an empty Row is emitted.
            _Index.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + "<Row gutter={24}>");
            // The first chart is emitted only when both its value and its session text are
            // non-blank. The session text is JSON that is deserialized into ChartSettingModel to
            // obtain the list of props for the chart.
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.FChartValue) && !string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.FChartSession))
            {
                string stringParams = "";
                ChartSettingModel chartSettingModel = JsonConvert.DeserializeObject<AlsaRen.Common.Model.ChartSettingModel>(webPageCodeModel.webChartModel.FChartSession);
                if (chartSettingModel.ParamsDataList != null && chartSettingModel.ParamsDataList.Count > 0)
                {
                    foreach (ParamsDataModel paramsDataModel in chartSettingModel.ParamsDataList)
                    {
                        // Each parameter becomes a prop: ChartParams lowercased, bound to
                        // searchParams?.RequestParams as written. The first prop is preceded by a
                        // space and later ones by CRLF plus 9 + StartIndex tabs. Example:
                        // StartDate/start and Type/kind yield " startdate={searchParams?.start}",
                        // a line break, then "type={searchParams?.kind}".
                        stringParams += (stringParams == "" ? " " : "\r\n" + CommonHelper.GetTabChar(9 + StartIndex)) + paramsDataModel.ChartParams.ToLower() + "={searchParams?." + paramsDataModel.RequestParams + "}";
                    }
                }

                // Only the first chart's column gets a bottom padding of 10. From lg size down,
                // every chart column takes the full 24-unit width, so the charts stack vertically.
                _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "<Col xl={" + _Value + "} lg={24} md={24} sm={24} xs={24} style={{ paddingBottom: 10, }}>");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{/* " + webPageCodeModel.webChartModel.FChartText + " */}");
                // The chart is wrapped in Suspense with a null fallback, so nothing is shown in
                // its place while the component is loading. The element name FChart is fixed and
                // does not depend on the chart setting.
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "<Suspense fallback={null}>");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "<FChart" + stringParams + " />");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "</Suspense>");
                _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "</Col>");
            }

            // The second chart repeats the same checks and prop building using the S-prefixed
            // fields and renders SChart. Its column has no bottom padding.
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.SChartValue) && !string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.SChartSession))
            {
                string stringParams = "";
                ChartSettingModel chartSettingModel = JsonConvert.DeserializeObject<AlsaRen.Common.Model.ChartSettingModel>(webPageCodeModel.webChartModel.SChartSession);
                if (chartSettingModel.ParamsDataList != null && chartSettingModel.ParamsDataList.Count > 0)
                {
                    foreach (ParamsDataModel paramsDataModel in chartSettingModel.ParamsDataList)
                    {
                        stringParams += (stringParams == "" ? " " : "\r\n" + CommonHelper.GetTabChar(9 + StartIndex)) + paramsDataModel.ChartParams.ToLower() + "={searchParams?." + paramsDataModel.RequestParams + "}";
                    }
                }

                _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "<Col xl={" + _Value + "} lg={24} md={24} sm={24} xs={24}>");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{/* " + webPageCodeModel.webChartModel.SChartText + " */}");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "<Suspense fallback={null}>");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "<SChart" + stringParams + " />");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "</Suspense>");
                _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "</Col>");
            }

            // The third chart follows the same pattern with the T-prefixed fields and renders
            // TChart. The three charts are emitted in fixed F, S, T order, whichever of them
            // qualify.
            if (!string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.TChartValue) && !string.IsNullOrWhiteSpace(webPageCodeModel.webChartModel.TChartSession))
            {
                string stringParams = "";
                ChartSettingModel chartSettingModel = JsonConvert.DeserializeObject<AlsaRen.Common.Model.ChartSettingModel>(webPageCodeModel.webChartModel.TChartSession);
                if (chartSettingModel.ParamsDataList != null && chartSettingModel.ParamsDataList.Count > 0)
                {
                    foreach (ParamsDataModel paramsDataModel in chartSettingModel.ParamsDataList)
                    {
                        stringParams += (stringParams == "" ? " " : "\r\n" + CommonHelper.GetTabChar(9 + StartIndex)) + paramsDataModel.ChartParams.ToLower() + "={searchParams?." + paramsDataModel.RequestParams + "}";
                    }
                }

                _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "<Col xl={" + _Value + "} lg={24} md={24} sm={24} xs={24}>");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "{/* " + webPageCodeModel.webChartModel.TChartText + " */}");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "<Suspense fallback={null}>");
                _Index.AppendLine(CommonHelper.GetTabChar(8 + StartIndex) + "<TChart" + stringParams + " />");
                _Index.AppendLine(CommonHelper.GetTabChar(7 + StartIndex) + "</Suspense>");
                _Index.AppendLine(CommonHelper.GetTabChar(6 + StartIndex) + "</Col>");
            }

            // Closes the Row opened above, using the same 5 + StartIndex indentation as its
            // opening tag.
            _Index.AppendLine(CommonHelper.GetTabChar(5 + StartIndex) + "</Row>");

            #endregion
        }
    }
}
