namespace s2p5Ngxp2YCQXAO0FK
{
    /// <summary>
    /// Hands back the text of the number it is given; the strings stay undecoded.
    /// </summary>
    public static class RqKhqXsQvn3cugg5ZY
    {
        public static string I1fDOGwrbLV(int id)
        {
            return id.ToString();
        }
    }
}
