/*
 * Shared switches and constants: a debug-mode flag and the fixed placeholder date used for unset
 * date fields.
 */
using System;

namespace MIDENIA.Framework.Const
{
    public static class Default
    {
        /// <summary>
        /// 调试模式：未登录时以admin登录
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// 未赋值日期字段的默认值
        /// </summary>
        public static readonly DateTime DefaultDate = new DateTime(1900, 1, 1);
    }
}
