/*
 * Provides the fixed registry key path used by the application-info class.
 */
namespace Prisarix.Els.DbEditor;

public class RunnerInfo {
    public static string PsScsInstallRegPath => @"SOFTWARE\Prisarix\evviVel BIM Электро. Редактор БД\26.1";
}
