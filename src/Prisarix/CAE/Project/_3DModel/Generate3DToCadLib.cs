using System;
using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project.CadLib;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Project._3DModel;

public sealed partial class Generate3DToCadLib : ICommand
{
    /// <summary>
    /// GetModuleHandle returns a handle only for a module already loaded into this process, so the
    /// module can be checked without loading it.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr GetModuleHandle([MarshalAs(UnmanagedType.LPWStr)] string lpModuleName); // this is the native function
    private readonly ICaeApplication _caeApplication;
    private readonly ICadLibGenerateCommand _cadLibGenerateCommand;
    private readonly ICadLibService _cadLibService;
    private readonly IAcadCmdService _cadCmdService;
    private readonly IAcadDBSetter _dbSetter;
    private readonly IMessageBox _messageBox;
    
    /// <summary>
    /// Создание объкта команды <see cref="Generate3DToCadLib"/>
    /// </summary>
    /// <param name="caeApplication">AutoCAD</param>
    /// <param name="cadLibGenerateCommand">Сервис формирования объектов из 3D модели на базе  <see cref="CommonCadLibLib"/></param>
    /// <param name="cadLibService">Объект <see cref="CommonCadLibLib"/></param>
    /// <param name="cadCmdService">Команды AutoCAD</param>
    /// <param name="dbSetter">Изменение базы данных рабочей среды</param>
    /// <param name="messageBox">Пользовательские сообщения</param>
    public Generate3DToCadLib(
        ICaeApplication caeApplication,
        ICadLibGenerateCommand cadLibGenerateCommand,
        ICadLibService cadLibService, 
        IAcadCmdService cadCmdService,
        IAcadDBSetter dbSetter,
        IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        Guard.ThrowIf.Argument.IsNull(cadLibGenerateCommand, nameof(cadLibGenerateCommand));
        Guard.ThrowIf.Argument.IsNull(cadLibService, nameof(cadLibService));
        Guard.ThrowIf.Argument.IsNull(cadCmdService, nameof(cadCmdService));
        Guard.ThrowIf.Argument.IsNull(dbSetter, nameof(dbSetter));
        _caeApplication = caeApplication;
        _cadLibGenerateCommand = cadLibGenerateCommand;
        _cadLibService = cadLibService;
        _cadCmdService = cadCmdService;
        _dbSetter = dbSetter;
        _messageBox = messageBox;
    }
    
    /// <summary>
    /// Проверка на корректность условий, необходимых для работы команды
    /// </summary>
    public bool Supported
    {
        get
        {
            try
            {
                return _caeApplication.Studio.ActiveDocument?.Object is Dwg3DModel;
            }
            catch
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Доступность команды для отображения
    /// </summary>
    public bool IsVisible => true;

    /// <summary>
    /// Доступность команды для выполнения
    /// </summary>
    public bool Enabled => Supported;
        
    /// <summary>
    /// Цель команды
    /// </summary>
    public object Target
    {
        get => _caeApplication.Studio.ActiveDocument.Object;
        set { }
    }
        
    /// <summary>
    /// Выполнение команды <see cref="Generate3DToCadLib"/>
    /// </summary>
    public void Do()
    {
        // In this case publishing goes through the AutoCAD command line instead of calling the
        // generator directly.
        if (IsC3dLoaded && !IsEnablersLoaded)
        {
            // If the current document check fails, only a warning is shown and nothing is sent.
            if (!_dbSetter.IsCurrentDoc())
            {
                _messageBox.Show(
                    CaeProjectLocalizationDictionary.NoCadLibEnablersFoundLoadIt, 
                    CaeProjectLocalizationDictionary.ПубликацияВCadLib,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                
                return;
            }
            // Commands are queued in order: the LISP call runs first, then CW_PUBLISH_TO_CADLIB.
            // The trailing newline acts as Enter. Both run after Do returns.
            _cadCmdService.SendStringToExecute("(RUN_CADLIBENABLER_COMMAND \"CLP_PALETTE\")\n");
            // This name must match Generate3DToCadLibCommand.Name, which runs the same Generate
            // call inside AutoCAD.
            _cadCmdService.SendStringToExecute("CW_PUBLISH_TO_CADLIB\n");
            return;
        }
        
        _cadLibGenerateCommand.Generate(_cadLibService.CadLib);
    }
}

/// <summary>
/// Команда AutoCAD создания объектов на базе <see cref="CommonCadLibLib"/> по 3D модели
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class Generate3DToCadLibCommand : ICadCommand
{
    private readonly ICadLibGenerateCommand _cadLibGenerateCommand;
    private readonly ICadLibService _cadLibService;
    private readonly IMessageBox _messageBox;
    
    /// <summary>
    /// Создание объкта команды <see cref="Generate3DToCadLibCommand"/>
    /// </summary>
    /// <param name="cadLibGenerateCommand">Сервис формирования объектов из 3D модели на базе  <see cref="CommonCadLibLib"/></param>
    /// <param name="cadLibService">Объект <see cref="CommonCadLibLib"/></param>
    /// <param name="messageBox">Пользовательские сообщения</param>
    public Generate3DToCadLibCommand(ICadLibGenerateCommand cadLibGenerateCommand,
        ICadLibService cadLibService, IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(cadLibGenerateCommand, nameof(cadLibGenerateCommand));
        Guard.ThrowIf.Argument.IsNull(cadLibService, nameof(cadLibService));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        
        _cadLibGenerateCommand = cadLibGenerateCommand;
        _cadLibService = cadLibService;
        _messageBox = messageBox;
    }
    /// <summary>
    /// Group and Name identify the registered AutoCAD command; renaming Name breaks the string sent
    /// from Generate3DToCadLib.Do.
    /// </summary>
    public string Group => "CW_CAD_TOOLBAR_CMDS";
    public string Name => "CW_PUBLISH_TO_CADLIB";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.AddInMenu;
    /// <summary>
    /// Выполнение команды
    /// </summary>
    public void Invoke()
    {
        _cadLibGenerateCommand.Generate(_cadLibService.CadLib);
    }
}
