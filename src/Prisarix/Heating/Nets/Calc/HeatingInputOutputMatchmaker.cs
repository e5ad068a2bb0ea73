/*
 * Pairs the heating inputs and outputs found in a net by system name and collects every problem it
 * finds along the way. The constructor runs the steps in a fixed order. It first keeps one input
 * and one output per name and reports duplicate names. It then reports names present on only one
 * side. Finally it groups valid pairs by building. The last two steps read the Inputs and Outputs
 * dictionaries filled by the first step, so that step must run first. Errors accumulate over all
 * steps. The count properties scan the net again on every read.
 */
namespace Prisarix.Heating.Nets.Calc {
   using System.Collections.Generic;
   using System.Linq;
   using Acad;
   using Acad.BuildingModel;
   using Localization;
   using Platform.Localization;
   
   public sealed class HeatingInputOutputMatchmaker {
      public Dictionary<string, IFaces.IHeatingInput> Inputs { get; } = new Dictionary<string, IFaces.IHeatingInput>();
      public Dictionary<string, IFaces.IHeatingOutput> Outputs { get; } = new Dictionary<string, IFaces.IHeatingOutput>();
      public List<MatchmakerError> Errors { get; } = new List<MatchmakerError>();
      internal Dictionary<int,HeatingPuts> CorrectBuildings { get; } = new Dictionary<int,HeatingPuts>();
      private readonly IAcadNet _net;

      public HeatingInputOutputMatchmaker(IAcadNet net) {
         _net = net;
         InitializeInputs();
         // Both directions report the NotFoundOutputForInput type; only the message tells an input
         // without an output from an output without an input.
         FindSingleInputs(Inputs, Outputs.Keys, HtNetsLocalizationDictionary.ДляВхода_0_НеНайденНиОдинВыходИзСетиОтопления.GetLocalizedString());
         FindSingleInputs(Outputs, Inputs.Keys, HtNetsLocalizationDictionary.ДляВыхода_0_НеНайденНиОдинВходИзСетиОтопления.GetLocalizedString());
         InitializeCorrectBuildings();
      }

      /// <summary>
      /// Counts distinct names rather than nodes, so duplicated names are counted once.
      /// </summary>
      public int SystemInCount=> InitializeInputs<IFaces.IHeatingInput>().Keys.Count;
      public int SystemOutCount => InitializeInputs<IFaces.IHeatingOutput>().Keys.Count;
      public int SystemCount {
         get {
            var names = new List<string>();
            names.AddRange(InitializeInputs<IFaces.IHeatingInput>().Keys.ToList());
            names.AddRange(InitializeInputs<IFaces.IHeatingOutput>().Keys.ToList());
            // A system named on both sides is counted once: inputs A, B and outputs B, C give 3.
            return names.Distinct().Count();
         }
      }
      private void InitializeInputs() {
         FillCorrectInputs(InitializeInputs<IFaces.IHeatingInput>(), Inputs, HtNetsLocalizationDictionary.Обнаружено_несколько_вводов_одной_системы.GetLocalizedString());
         FillCorrectInputs(InitializeInputs<IFaces.IHeatingOutput>(), Outputs, HtNetsLocalizationDictionary.Обнаружено_несколько_выходов_из_одной_системы.GetLocalizedString());
      }

      /// <summary>
      /// Clears the target first and keeps the first node of each name in net enumeration order. A
      /// name with several nodes yields one error that lists all of them.
      /// </summary>
      private void FillCorrectInputs<T>(IDictionary<string, List<T>> systemInputs, IDictionary<string, T> correctSystemInputs, string errorMessage) {
         correctSystemInputs.Clear();
         foreach (var pair in systemInputs) {
            if(pair.Value.Count > 0)
               correctSystemInputs.Add(pair.Key, pair.Value[0]);
            if (pair.Value.Count <= 1) continue;
            var error = new MatchmakerError($"{errorMessage} {pair.Key}", MatchmakerError.MatchmakerErrorType.ErrMultyInputsWithSameName);
            error.ErrorObjects.AddRange(pair.Value.OfType<IAcadObject>());
            Errors.Add(error);
         }
      }

      /// <summary>
      /// Groups every node of type T in the net by its Name, preserving the net's enumeration order
      /// within each list.
      /// </summary>
      private Dictionary<string, List<T>> InitializeInputs<T>() where T : IAcadObject, INameProvider {
         var result = new Dictionary<string, List<T>>();
         foreach (var sin in _net.Nodes.OfType<T>()) {
            if (!result.ContainsKey(sin.Name)) {
               result.Add(sin.Name, new List<T> { sin });
            }
            else {
               result[sin.Name].Add(sin);
            }
         }
         return result;
      }

      private void FindSingleInputs<T>(IDictionary<string,T> inputs,IReadOnlyCollection<string> sKeys, string errMsg) where T:IAcadObject{
         foreach (var pair in inputs) {
            if (!sKeys.Contains(pair.Key)) {
               // The message is expected to hold a {0} placeholder that receives the system name.
               var me = new MatchmakerError(string.Format(errMsg, pair.Key), MatchmakerError.MatchmakerErrorType.NotFoundOutputForInput);
               me.ErrorObjects.Add( pair.Value);
               Errors.Add(me);
            }
         }
      }
      /// <summary>
      /// Keeps only buildings whose every input has a matching output with a feed temperature
      /// strictly above the return temperature.
      /// </summary>
      private void InitializeCorrectBuildings() {
         CorrectBuildings.Clear();
         foreach (var pair in Inputs) {
            var building = pair.Value.BuildingIndex;
            // TryAdd does not overwrite a key, so a building already marked null stays null when a
            // later input of the same building arrives.
            CorrectBuildings.TryAdd(building, new HeatingPuts());
            if (!Outputs.TryGetValue(pair.Key, out var output)) {
               CorrectBuildings[building] = null;
            }
            else if (pair.Value.FeedTemperature <= output.ReturnTemperature) {
               var me = new MatchmakerError(pair.Value.FeedTemperature < output.ReturnTemperature
                                               ? string.Format(HtNetsLocalizationDictionary.ДляВхода_0_ТемператураВПодающейМагистралиНижеЧемВОбратнойМагистрали.GetLocalizedString(), pair.Key) :
                                               string.Format(HtNetsLocalizationDictionary.ДляВхода_0_ТемпературыВПодающейИОбратнойМагистраляхОдинаковы.GetLocalizedString(),pair.Key)
                                            , MatchmakerError.MatchmakerErrorType.InvalidTemperature);
               me.ErrorObjects.Add(pair.Value);
               me.ErrorObjects.Add(output);
               Errors.Add(me);
               CorrectBuildings[building] = null;
            }
            else {
               // The null-conditional skips inputs of buildings already invalidated. Building 3
               // with a good input A and an unmatched input B is dropped whichever of the two
               // comes first.
               CorrectBuildings[building]?.Add(pair.Value, output);
            }
         }
         // The keys are copied with ToList because removing entries while enumerating the
         // dictionary would throw.
         foreach (var index in CorrectBuildings.Where(b => b.Value == null || b.Value.Count==0).Select(b => b.Key).ToList()) {
            CorrectBuildings.Remove(index);
         }
      }

      /// <summary>
      /// One reported problem: a message, its type, and the net objects to point at.
      /// </summary>
      public sealed class MatchmakerError {
         public List<IAcadObject> ErrorObjects { get; } = new List<IAcadObject>();
         public MatchmakerError(string message, MatchmakerErrorType errorType) {
            Message = message;
            ErrorType = errorType;
         }

         public string Message { get; }
         public MatchmakerErrorType ErrorType { get; }
         /// <summary>
         /// The aliases share values with the original members, so they compare equal, and ToString
         /// on such a value may return either name.
         /// </summary>
         public enum MatchmakerErrorType {
            ErrMultyInputsWithSameName,
            NotFoundOutputForInput,
            InvalidTemperature,
            /// <summary>The name the checks filter on for <see cref="ErrMultyInputsWithSameName"/>.</summary>
            NameDuplication = ErrMultyInputsWithSameName,
            /// <summary>The name the checks filter on for <see cref="NotFoundOutputForInput"/>.</summary>
            InputWithoutOut = NotFoundOutputForInput,
            /// <summary>The name the checks filter on for <see cref="InvalidTemperature"/>.</summary>
            TemperatureSettings = InvalidTemperature
         }
      }
   }
}
