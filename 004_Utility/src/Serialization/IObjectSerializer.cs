/*
 * Contract for turning an object of any type parameter into bytes and back.
 */
namespace Utility.Serialization
{
    /// <summary>
    /// 对象与字节数组之间的序列化。
    /// </summary>
    public interface IObjectSerializer
    {
        byte[] Serialize<TObject>(TObject obj);

        TObject Deserialize<TObject>(byte[] stream);
    }
}
