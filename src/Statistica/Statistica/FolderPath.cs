namespace Statistica
{
    // 用户选择的一个图像文件夹
    public class FolderPath
    {
        public string Path { get; set; }
    }
}
