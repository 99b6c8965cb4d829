// The string and record helpers are the command-frame bridge's.
global using CCLRTools = CMDBridge.CCLRTools;
