namespace Prisarix.CAE.AiBridge.Catalog;

/// The capital Cyrillic letters that share a shape with Latin ones, so that a
/// row is found whether it is spelled with Latin letters, Cyrillic ones, or one
/// of each.
public static class LookAlikeLetters {
    /// The Latin capital a Cyrillic capital looks like; any other letter as it is.
    public static char ToLatin(char capital) => capital switch{
        'А' => 'A',
        'В' => 'B',
        'Е' => 'E',
        'К' => 'K',
        'М' => 'M',
        'Н' => 'H',
        'О' => 'O',
        'Р' => 'P',
        'С' => 'C',
        'Т' => 'T',
        'У' => 'Y',
        'Х' => 'X',
        _ => capital
    };
}
