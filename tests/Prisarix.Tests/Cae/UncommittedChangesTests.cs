using System;
using System.Linq;
using Evos.Api.Model.Output;
using Evos.ModelsRepository;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Products;
using Prisarix.CAE.Http.InProcessClient;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The report of the changes not yet committed to the models repository, which the CAE's collaboration client
    /// adds to the result of a publish: committed work is not in it, each local operation is, named in the user's terms.
    /// </summary>
    public class UncommittedChangesTests
    {
        [Fact]
        public void OnlyTheChangesAfterTheLastCommitAreReportedWithTheProductsNameAndTheChangedProperty()
        {
            var repository = new InMemoryModelsRepository();
            var id = new ModelId(Guid.NewGuid());
            repository.ExecuteTransaction(TransactionDescription.Publish, writer => writer.NewProduct(id, "Щит"));
            repository.CommitLocalChanges();
            repository.ExecuteTransaction(TransactionDescription.Publish, writer =>
            {
                writer.SetProductName(id, "Щит 2");
                var instance = writer.NewElement(writer.GetRootObject(id), new DataValueFieldId("Instances"), Guid.NewGuid(), typeof(IReadOnlyProductInstance));
                writer.SetValue(instance, new DataValueFieldId("Name"), "Автомат");
            });

            var result = new UncommittedChangesProcessor().Process(repository);

            Assert.Equal(OperationResultState.Success, result.State);
            var report = Assert.IsType<UncommittedChangesReportDto>(Assert.Single(result.Diagnostics).Payload);
            Assert.Equal(4, report.TotalCount);
            var first = report.Transactions.SelectMany(transaction => transaction.Operations).First();
            Assert.Equal("Щит 2", first.TargetName);
            Assert.Equal("Наименование", first.PropertyName);
        }
    }
}
