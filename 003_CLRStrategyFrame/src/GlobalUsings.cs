// The order record and the native adapter callback objects are the ones the command-frame bridge
// takes in CCLRTools and its callback wrappers.
global using CSTCmdOrderField = l.RX;
global using CMdAdapterSpi = l.RG;
global using CTradeAdapterSpi = l.RS;
