// Stand-in for Mathml2braille, the outside script that WebDriverLib's Resources/Mathml2braille/MathSnippet.xhtml
// loads (no registry serves it). Written from its caller, MathProviderService.GetBrailleFromMathML:
// `new Mathml2braille({ codeBrailleMath, maxCaracCell })` reads the MathML in the element MathMLPlaceHolder and
// getExpressionInBraille() returns it as Unicode braille cells. It covers digits, letters, common operators,
// fractions, roots, scripts and rows in the codes nemeth, ueb and french (other values fall back to nemeth);
// other characters pass through as they are. It is no full transcriber.
var mathml2brailleResult = '';

var MATHML2BRAILLE_CODES = {
    nemeth: {
        digits: '⠴⠂⠆⠒⠲⠢⠖⠶⠦⠔', numberSign: '⠼', numberSignAfterSpaceOnly: true, capital: '⠠',
        ops: { '+': '⠬', '-': '⠤', '−': '⠤', '×': '⠈⠡', '÷': '⠨⠌', '=': ' ⠨⠅ ', '<': ' ⠐⠅ ', '>': ' ⠨⠂ ',
               '(': '⠷', ')': '⠾', '.': '⠨', ',': '⠠' },
        frac: ['⠹', '⠌', '⠼'], sqrt: ['⠜', '⠻'], sup: '⠘', sub: '⠰', baseline: '⠐', group: ['', '']
    },
    ueb: {
        digits: '⠚⠁⠃⠉⠙⠑⠋⠛⠓⠊', numberSign: '⠼', capital: '⠠',
        ops: { '+': '⠐⠖', '-': '⠐⠤', '−': '⠐⠤', '×': '⠐⠦', '÷': '⠐⠌', '=': ' ⠐⠶ ', '<': ' ⠈⠣ ', '>': ' ⠈⠜ ',
               '(': '⠐⠣', ')': '⠐⠜', '.': '⠲', ',': '⠂' },
        frac: ['⠷', '⠨⠌', '⠾'], sqrt: ['⠩', '⠬'], sup: '⠔', sub: '⠢', baseline: '', group: ['⠣', '⠜']
    },
    french: {
        digits: '⠼⠡⠣⠩⠹⠱⠫⠻⠳⠪', numberSign: '', capital: '⠨',
        ops: { '+': '⠖', '-': '⠤', '−': '⠤', '×': '⠦', '÷': '⠒', '=': ' ⠶ ', '<': ' ⠠⠅ ', '>': ' ⠨⠂ ',
               '(': '⠠⠦', ')': '⠴⠄', '.': '⠲', ',': '⠂' },
        frac: ['⠰', '⠌', '⠆'], sqrt: ['⠜', ''], sup: '⠈', sub: '⠢', baseline: '', group: ['⠰', '⠆']
    }
};

function Mathml2braille(options) {
    var code = MATHML2BRAILLE_CODES[options.codeBrailleMath] || MATHML2BRAILLE_CODES.nemeth;
    this.maxCaracCell = options.maxCaracCell;
    var math = document.getElementById('MathMLPlaceHolder');
    mathml2brailleResult = mathml2brailleNode(math, code).replace(/ +/g, ' ').trim()
        .replace(/(^| )?\u0001/g, function (m, space) {
            return space === undefined && code.numberSignAfterSpaceOnly ? '' : (space || '') + code.numberSign;
        })
        .replace(/ /g, '⠀');
}

function getExpressionInBraille() {
    return mathml2brailleResult;
}

function mathml2brailleNode(node, code) {
    var kids = Array.prototype.slice.call(node.children);
    var all = function (list) { return list.map(function (k) { return mathml2brailleNode(k, code); }).join(''); };
    var grouped = function (k) {
        var text = mathml2brailleNode(k, code);
        return k.children.length > 1 ? code.group[0] + text + code.group[1] : text;
    };
    switch (node.localName) {
        case 'mn': return '\u0001' + mathml2brailleText(node.textContent, code);
        case 'mi': case 'mo': case 'mtext': return mathml2brailleText(node.textContent, code);
        case 'mfrac': return code.frac[0] + mathml2brailleNode(kids[0], code) + code.frac[1] + mathml2brailleNode(kids[1], code) + code.frac[2];
        case 'msqrt': return code.sqrt[0] + all(kids) + code.sqrt[1];
        case 'msup': return mathml2brailleNode(kids[0], code) + code.sup + grouped(kids[1]) + (node.nextElementSibling ? code.baseline : '');
        case 'msub': return mathml2brailleNode(kids[0], code) + code.sub + grouped(kids[1]) + (node.nextElementSibling ? code.baseline : '');
        case 'annotation': case 'annotation-xml': return '';
        default: return all(kids);
    }
}

function mathml2brailleText(text, code) {
    return text.trim().split('').map(function (c) {
        if (c >= '0' && c <= '9') return code.digits[c.charCodeAt(0) - 48];
        var lower = c.toLowerCase();
        if (lower >= 'a' && lower <= 'z') {
            var cell = '⠁⠃⠉⠙⠑⠋⠛⠓⠊⠚⠅⠇⠍⠝⠕⠏⠟⠗⠎⠞⠥⠧⠺⠭⠽⠵'[lower.charCodeAt(0) - 97];
            return lower !== c ? code.capital + cell : cell;
        }
        return code.ops.hasOwnProperty(c) ? code.ops[c] : c;
    }).join('');
}
