using System;

namespace DorreVex
{
    /// <summary>
    /// Resource buffers of a project: data files that come with the project (not user data) and
    /// that the workflow streams like a buffer. Each one is the file &lt;Name&gt;.bin in the user
    /// data manager's ResourcesFolderPath. Saved to and loaded from ResourceBufferSetting.xml, and
    /// kept as the binary buffers are.
    /// </summary>
    [Serializable()]
    public class ResourceBufferSetting : BinaryBufferSetting
    {
    }
}
