using System.Text;

namespace CalraZo.Base.Extensions
{
    public static class StringBuilderExtensions
    {
        /// <summary>以 s 开头，再追加一行 line。</summary>
        public static StringBuilder BuilderAppendLine(this string s, string line) => new StringBuilder(s).BuilderAppendLine(line);

        public static StringBuilder BuilderAppend(this StringBuilder sb, string text) => sb.Append(text);

        public static StringBuilder BuilderAppendLine(this StringBuilder sb, string line = null) => sb.AppendLine(line);
    }
}

namespace CalraZo.Base.Helpers
{
    public static class EncodingHelper
    {
        /// <summary>带 BOM 的 UTF-8 字节。</summary>
        public static byte[] GetByteArrayWithBom(this string s) => Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(s)).ToArray();

        /// <summary>按 BOM 识别编码并还原文本。</summary>
        public static string FromByteArray(this byte[] bytes)
        {
            using var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true);
            return reader.ReadToEnd();
        }
    }
}
