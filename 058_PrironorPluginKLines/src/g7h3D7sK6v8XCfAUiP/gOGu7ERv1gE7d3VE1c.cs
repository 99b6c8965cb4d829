namespace g7h3D7sK6v8XCfAUiP
{
    /// <summary>
    /// Hands back the text of the number it is given; the strings stay undecoded.
    /// </summary>
    public static class gOGu7ERv1gE7d3VE1c
    {
        public static string LksoVGsCLj(int id)
        {
            return id.ToString();
        }
    }
}
