/*
 * Auto-test that checks that every UGO name in ListUgo appears in the UGO base component's list.
 */
using System.Collections.Generic;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.AutoTest;

namespace Prisarix.Acad;

public class TestUgoExistInBase
{
    private readonly IUgoBaseComponent _ugoBaseComponent;
    /// <summary>
    /// Empty here and filled by subclasses. An empty list passes the test, and names must match
    /// UgoName exactly.
    /// </summary>
    protected List<string> ListUgo = new();

    public TestUgoExistInBase(IUgoBaseComponent ugoBaseComponent)
    {
        _ugoBaseComponent = ugoBaseComponent;
    }

    /// <summary>Проверка, есть ли УГО из списка в базе</summary>
    [CwTest]
    public void CheckUgoExist()
    {
        Assert.IsNotNull(ListUgo, CadToolwareLocalizationDictionary.СписокОсновныхУГОРавенNull.GetLocalizedString());
        foreach (string ugoName in ListUgo)
        {
            bool isFind = false;
            foreach (var woUgoData in _ugoBaseComponent.UgoList)
            {
                if (woUgoData.UgoName == ugoName)
                {
                    isFind = true;
                }
            }
            // The test fails at the first name that has no match, and that name is formatted into
            // the message.
            Assert.True(isFind, string.Format(CadToolwareLocalizationDictionary.УГО__0_НеНайдено.GetLocalizedString(), ugoName));
        }
    }
}
