namespace Prisarix.Platform.UI.Updater;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void CheckUpdatesCompletedEventHandler(object sender, CheckUpdatesCompletedEventArgs e);
