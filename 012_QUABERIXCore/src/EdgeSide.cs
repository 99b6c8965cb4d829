namespace QUABERIX.Core
{ internal enum EdgeSide { Top = 0x0002, Bottom = 0x0004, Left=0x0008, Right = 0x0010 };}
