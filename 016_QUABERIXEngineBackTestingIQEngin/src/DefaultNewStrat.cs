namespace QUABERIX.Engine.BackTesting.IQEngine
{
    /// <summary>
    /// Code a new strategy starts with.
    /// </summary>
    public static class DefaultNewStrat
    {
        public const string NEWSTRATEGY =
            "# -*- coding: utf-8 -*-\r\n" +
            "\r\n" +
            "def initialize(context):\r\n" +
            "    # runs once before the first bar\r\n" +
            "    pass\r\n" +
            "\r\n" +
            "\r\n" +
            "def handle_data(context, data):\r\n" +
            "    # runs on every bar\r\n" +
            "    pass\r\n";
    }
}
